using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 地点
   /// </summary>
   [Serializable]
   public class HySGeoPoint : HySDataRoot
   {
   }
}
