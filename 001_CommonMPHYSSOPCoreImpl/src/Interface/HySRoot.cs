namespace CommonMP.HYSSOP.Interface
{
   /// <summary>
   /// 全てのクラスの基底インターフェース
   /// </summary>
   public interface HySRoot
   {
   }
}
