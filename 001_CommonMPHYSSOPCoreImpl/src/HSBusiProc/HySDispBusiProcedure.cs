namespace CommonMP.HYSSOP.CoreImpl.HSBusiProc
{
   /// <summary>
   /// 表示業務プロシージャ（HySDispBusiProcedureFactory が生成する）
   /// </summary>
   public class HySDispBusiProcedure : HySSysBusiProcedure
   {
      /// <summary>
      /// コンストラクタ（業務コントローラは登録時に設定される）
      /// </summary>
      public HySDispBusiProcedure() : base(null)
      {
      }
   }
}
