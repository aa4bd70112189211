using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface.Controller;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 伝送データ（要素間の接続が運ぶデータ）
    /// </summary>
    public interface McTranInfo : HySDataRoot, HySVersionManagement
    {
        /// <summary>同じ種類の伝送データか</summary>
        bool SameKind(McTranInfo csTranInfo);
        /// <summary>保持データを消す</summary>
        void ResetData();
        /// <summary>複製を作る</summary>
        McTranInfo Clone();
        /// <summary>内容を複写する</summary>
        bool CopyInfo(McTranInfo csOrgInfo);
        /// <summary>最新データを複写する</summary>
        bool LastDataCopy(McTranInfo csOrgInfo);
        /// <summary>中継ポートの接続情報を引き継ぐ</summary>
        void MakeRelayPortDataTransContinuity(McTranInfo csOrgTran);
        /// <summary>プロパティを設定する</summary>
        void SetProperty(McPropertyInfoRoot csPropertyInfo);
        /// <summary>計算途中のプロパティを設定する</summary>
        void SetOnlineProperty(McPropertyInfoRoot csPropertyInfo);
        /// <summary>接続の共通情報を取得する</summary>
        McTranCommonCellDataIF GetCommonInf();
        /// <summary>接続IDを取得する</summary>
        HySID GetConnectionID();
        /// <summary>接続名称を取得する</summary>
        HySString GetConnectionName();
        /// <summary>上流要素のIDを取得する</summary>
        HySID GetUpperElementID();
        /// <summary>下流要素のIDを取得する</summary>
        HySID GetLowerElementID();
        /// <summary>上流要素を取得する</summary>
        McElement GetUpperElement();
        /// <summary>下流要素を取得する</summary>
        McElement GetLowerElement();
        /// <summary>受信データを取得する</summary>
        McReceiveCellDataIF GetReceiveCellData();
        /// <summary>送信データを取得する</summary>
        McSendCellDataIF GetSendCellData();
        /// <summary>セル内の値の特性を設定する</summary>
        void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara);
    }
}
