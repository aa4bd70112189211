namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 検索の比較方法
   /// </summary>
   public enum HySQueryCompareMode
   {
      /// <summary>値が等しい</summary>
      EQUALS,
      /// <summary>値が配列のどれかに等しい</summary>
      IN,
      /// <summary>値が等しくない</summary>
      NOT
   }
}
