using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSGIS
{
   /// <summary>
   /// 地図に描く図形データ（GIS図スクリーンがビューへ渡す）
   /// </summary>
   [Serializable]
   public class HySGeoMapFigureData : HySDataRoot
   {
   }
}
