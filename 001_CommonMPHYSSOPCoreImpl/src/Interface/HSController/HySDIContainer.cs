namespace CommonMP.HYSSOP.Interface.HSController
{
   /// <summary>
   /// DIコンテナインターフェース
   /// </summary>
   public interface HySDIContainer
   {
   }
}
