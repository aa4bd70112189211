namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// ビューフォームファクトリインターフェース
   /// </summary>
   public interface HySViewFormFactory
   {
   }
}
