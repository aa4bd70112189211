using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.Interface.Model
{
    /// <summary>
    /// モデルライブラリのファクトリ（ファクトリIDがライブラリID）
    /// </summary>
    public interface McModelFactory : HySFactory
    {
        /// <summary>計算モデルを生成する（知らない種別は null）</summary>
        McCalModel CreateCalModel(HySObjectKind csModelKind);
        /// <summary>計算用データを生成する（知らない種別は null）</summary>
        McCalInfo CreateCalInfo(HySObjectKind csModelKind);
        /// <summary>モデルのプロパティ情報を生成する（他ライブラリのIDは null）</summary>
        McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind);
        /// <summary>モデルの初期情報を生成する（他ライブラリのIDは null）</summary>
        McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind);
        /// <summary>ライブラリのモデル一覧を取得する（呼ぶ度に追加される）</summary>
        HySDataLinkedList GetCalModelInfoList();
    }
}
