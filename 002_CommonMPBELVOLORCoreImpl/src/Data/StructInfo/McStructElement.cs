/*
 * Holds one element of the structure information: its ID, display name and model information. All
 * three are set once in the constructor and only read afterwards. McStructGroupElement extends it
 * with lists of child elements and connections.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data.StructInfo
{
    /// <summary>
    /// 構造情報の要素：ID、名称、モデル情報
    /// </summary>
    [Serializable]
    public class McStructElement : HySDataRoot
    {
        /// <summary>要素ID</summary>
        protected HySID m_csID;
        /// <summary>要素名称</summary>
        protected HySString m_csName;
        /// <summary>モデル情報</summary>
        protected McModelInfo m_csModelInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McStructElement(HySID csID, HySString csName, McModelInfo csModelInfo)
        {
            // Model information may be null, as for the project root group that
            // McStructInfo.ReadProject builds.
            m_csID = csID;
            m_csName = csName;
            m_csModelInfo = csModelInfo;
        }
        /// <summary>要素IDを取得する</summary>
        public HySIdentifier GetID()
        {
            return m_csID;
        }
        /// <summary>要素名称を取得する</summary>
        public HySString GetElementName()
        {
            return m_csName;
        }
        /// <summary>モデル情報を取得する</summary>
        public McModelInfo GetModelInfo()
        {
            return m_csModelInfo;
        }
    }
}
