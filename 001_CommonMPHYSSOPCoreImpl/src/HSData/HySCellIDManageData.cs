using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// セルID管理データ（セルの識別情報）
   /// </summary>
   [Serializable]
   public class HySCellIDManageData
   {
   }
}
