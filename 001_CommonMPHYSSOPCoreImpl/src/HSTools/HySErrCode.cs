namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// 処理結果コード
   /// </summary>
   public class HySErrCode
   {
      /// <summary>正常</summary>
      public static readonly long NO_ERR = 0;
   }
}
