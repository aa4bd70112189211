namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// HQグラフのビューフォーム
   /// </summary>
   public interface HySHQFormIF : HySViewFormBaseIF
   {
   }
}
