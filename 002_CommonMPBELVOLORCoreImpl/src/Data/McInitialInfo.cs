/*
 * Keeps a model's initial values with all the key, value and XML behavior of McPropertyInfo; only
 * cloning differs.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// モデルの初期情報（初期値のキーと値）
    /// </summary>
    [Serializable]
    public class McInitialInfo : McPropertyInfo
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McInitialInfo(HySID csLibraryID, HySObjectKind csModelKind)
            : base(csLibraryID, csModelKind)
        {
        }
        /// <summary>
        /// 複製を作る
        /// </summary>
        public override McPropertyInfoRoot Clone()
        {
            // Overriding Clone keeps the copy an McInitialInfo, so cloning does not turn initial
            // info into a plain McPropertyInfo.
            McInitialInfo csNew = new McInitialInfo(m_csLibraryID, m_csModelKind);
            csNew.CopyInf(this);
            return csNew;
        }
    }
}
