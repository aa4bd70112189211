using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 計算結果の重複チェックに使うキー情報の名前：計算結果ID（計算ロットと計算結果出力の要素）と、
   /// 計算結果出力が登録毎に付ける通し番号
   /// </summary>
   public class HySCalResultMetaKeyDefines
   {
      /// <summary>計算結果ID</summary>
      public static readonly HySString CALC_RESULT_ID = new HySString("CALC_RESULT_ID");
      /// <summary>計算結果の登録通し番号</summary>
      public static readonly HySString CALC_RESULT_SEQNO = HySCalResultDataQueryFieldNames.CALC_RESULT_SEQNO;
   }
}
