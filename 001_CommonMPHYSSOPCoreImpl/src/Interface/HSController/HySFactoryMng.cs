namespace CommonMP.HYSSOP.Interface.HSController
{
   /// <summary>
   /// ファクトリマネージャインターフェース
   /// </summary>
   public interface HySFactoryMng
   {
      /// <summary>
      /// 登録ファクトリ数を取得する
      /// </summary>
      long GetFactoryNum();
      /// <summary>
      /// 登録順（0から）でファクトリを取得する
      /// </summary>
      HySFactory GetFactory(long lIdx);
   }
}
