namespace CommonMP.HYSSOP.Interface.HSController
{
   /// <summary>
   /// イベントマネージャの基底インターフェース
   /// </summary>
   public interface HySEventMngRoot
   {
   }
}
