namespace CommonMP.HYSSOP.Interface.HSTools
{
   /// <summary>
   /// 入出力ストリームインターフェース
   /// </summary>
   public interface HySIOStream
   {
   }
}
