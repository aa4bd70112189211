namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// ハイドロ・ハイエトグラフのビューフォーム
   /// </summary>
   public interface HySHydroHyetoFormIF : HySViewFormBaseIF
   {
   }
}
