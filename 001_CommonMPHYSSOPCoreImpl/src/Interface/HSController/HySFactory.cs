using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.Interface.HSController
{
   /// <summary>
   /// ファクトリインターフェース
   /// </summary>
   public interface HySFactory
   {
      /// <summary>
      /// ファクトリ初期化
      /// </summary>
      void Init(HySFactoryMng csFactoryMng);
      /// <summary>
      /// ファクトリIDを設定する
      /// </summary>
      void SetFactoryID(HySIdentifier csID);
      /// <summary>
      /// ファクトリIDを取得する
      /// </summary>
      HySIdentifier GetFactoryID();
   }
}
