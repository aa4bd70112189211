using System.Runtime.Serialization;

namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// 逆シリアル化したデータのバージョン管理インターフェース
   /// </summary>
   public interface HySVersionManagement : IDeserializationCallback
   {
      /// <summary>
      /// 逆シリアル化したデータを現バージョンに合わせる
      /// </summary>
      void PostDeserialize();
   }
}
