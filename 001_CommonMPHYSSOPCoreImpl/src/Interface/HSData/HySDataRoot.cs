namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// データの基底インターフェース
   /// </summary>
   public interface HySDataRoot
   {
   }
}
