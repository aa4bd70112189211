namespace CommonMP.HYSSOP.CoreImpl.HSGIS
{
   /// <summary>
   /// 図形データを描く GIS ビュー（表示するプログラムが渡す）
   /// </summary>
   public interface HySGISMapFigureView
   {
      /// <summary>描く図形データを設定する</summary>
      void SetDispFigureData(HySGeoMapFigureData csFigureData);
   }
}
