using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;

namespace CommonMP.BELVOLOR.Interface.Controller
{
    /// <summary>
    /// 要素インターフェース（計算モデルを持つネットワークの節点）
    /// </summary>
    public interface McElement
    {
        /// <summary>要素の識別子を取得する</summary>
        HySIdentifier GetID();
        /// <summary>識別子が等しいか</summary>
        bool Equal(HySIdentifier csID);
        /// <summary>ポートの伝送データを集めて計算の準備をする</summary>
        bool Prepare(ref McStructErrorInfo csErrorInfo);
        /// <summary>計算モデルを設定する</summary>
        void SetCalModel(McCalModel csCalModel);
        /// <summary>計算モデルを取得する</summary>
        McCalModel GetCalModel();
        /// <summary>計算用データを設定する</summary>
        void SetCalInfo(McCalInfo csCalInfo);
        /// <summary>初期データを設定する</summary>
        void PresetInitializeData(McPropertyInfoRoot csInitializeData);
        /// <summary>伝送データを消す</summary>
        void ResetTranInfo();
        /// <summary>状態を記憶する</summary>
        void Memorize(McDefine.ElementMemoryLevel eMemLvl);
        /// <summary>記憶した状態に戻す</summary>
        void Remember(McDefine.ElementMemoryLevel eMemLvl);
    }
}
