namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 識別子インターフェース
   /// </summary>
   public interface HySIdentifier
   {
   }
}
