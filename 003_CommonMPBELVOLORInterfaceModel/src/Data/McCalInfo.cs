/*
 * Abstract, serializable base for per-model calculation state. It holds only the element
 * identifier, and subclasses supply Clone and CopyInfo to duplicate or copy their own fields.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.BELVOLOR.Interface.Data
{
    /// <summary>
    /// モデル計算用データ（モデル毎の状態）の基底クラス
    /// </summary>
    [Serializable]
    public abstract class McCalInfo
    {
        /// <summary>要素の識別子</summary>
        protected HySIdentifier m_csID;

        /// <summary>要素の識別子を設定する</summary>
        public void SetID(HySIdentifier csID)
        {
            // Stores the reference as given; null is accepted, and GetID then returns null.
            m_csID = csID;
        }
        /// <summary>要素の識別子を取得する</summary>
        public HySIdentifier GetID()
        {
            return m_csID;
        }
        /// <summary>複製を作る</summary>
        public abstract McCalInfo Clone();
        /// <summary>内容を複写する</summary>
        public abstract bool CopyInfo(McCalInfo csOrgInfo);
    }
}
