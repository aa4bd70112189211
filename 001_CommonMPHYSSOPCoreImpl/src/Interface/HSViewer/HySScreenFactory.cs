namespace CommonMP.HYSSOP.Interface.HSViewer
{
   /// <summary>
   /// スクリーンファクトリインターフェース
   /// </summary>
   public interface HySScreenFactory
   {
   }
}
