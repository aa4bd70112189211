using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Controller;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// 接続の共通情報（接続ID・名称、上流・下流の要素とポート）
    /// </summary>
    public interface McTranCommonCellDataIF
    {
        /// <summary>複製を作る</summary>
        McTranCommonCellDataIF Clone();
        /// <summary>接続IDを設定する</summary>
        void SetConnectionID(HySID csID);
        /// <summary>接続名称を設定する</summary>
        void SetConnectionName(HySString csName);
        /// <summary>上流要素を設定する</summary>
        void SetUpperElement(McElement csElement);
        /// <summary>上流要素のポートを設定する</summary>
        void SetUpperPort(McPort csPort);
        /// <summary>下流要素を設定する</summary>
        void SetLowerElement(McElement csElement);
        /// <summary>下流要素のポートを設定する</summary>
        void SetLowerPort(McPort csPort);
    }
}
