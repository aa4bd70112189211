using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSBusiProc
{
   /// <summary>
   /// 業務プロシージャインターフェース
   /// </summary>
   public interface HySBusiProcedure : HySSysUnit
   {
      /// <summary>
      /// 業務種別を設定する
      /// </summary>
      void SetSimKind(HySKind csSimKind);
      /// <summary>
      /// 業務種別を取得する
      /// </summary>
      HySKind GetSimKind();
      /// <summary>
      /// ファクトリマネージャを設定する
      /// </summary>
      void SetFactoryMng(HySFactoryMng csFactoryMng);
      /// <summary>
      /// 初期化
      /// </summary>
      bool Initialize();
      /// <summary>
      /// 終了処理
      /// </summary>
      bool Terminate();
   }
}
