namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// 種別インターフェース（種別は文字列で比較する）
   /// </summary>
   public interface HySKind
   {
      /// <summary>
      /// 種別の文字列を取得する
      /// </summary>
      /// <returns>種別文字列</returns>
      HySStringRoot GetString();
   }
}
