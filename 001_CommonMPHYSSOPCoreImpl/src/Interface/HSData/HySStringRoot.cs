namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// 文字列の基底インターフェース
   /// </summary>
   public interface HySStringRoot
   {
   }
}
