/*
 * Initial-value information for a data-merge model that adds nothing to McInitialInfo beyond
 * version stamping; cloning, copying, and XML input and output all delegate to the base class.
 * Clone creates a new object with the same library ID and model kind, then copies this one's state
 * into it through CopyInf.
 */
using System;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// データ統合モデルの初期値情報
    /// </summary>
    [Serializable]
    public class McDataMergeInitialInfo
        : McInitialInfo
    {

        public McDataMergeInitialInfo(HySID csLibraryID,HySObjectKind csModelKind)
            : base(csLibraryID, csModelKind)
        {
            // Stamps the current version so PostDeserialize has a value to compare.
            this.SetNowVersion();
        }

        public override Interface.Data.McPropertyInfoRoot Clone()
        {
            McDataMergeInitialInfo csNewInfo
                = new McDataMergeInitialInfo(this.m_csLibraryID, this.m_csModelKind);
            csNewInfo.CopyInf(this);
            return csNewInfo;
        }

        protected override void CopyInf(McPropertyInfoRoot csOrgObj)
        {
            base.CopyInf(csOrgObj);
        }

        #region 保存時処理
        /// <summary>
        /// XMLデータ出力
        /// </summary>
        /// <param name="csXmlWriter">XMLライター</param>
        /// <returns>出力ノード</returns>
        public override HySXmlNode XmlOUT(ref HySXmlWriter csXmlWriter)
        {
            // Writes only what the base class writes, since the only field this class adds is the
            // version stamp.
            return base.XmlOUT(ref csXmlWriter);
        }
        #endregion

        #region 読込時処理
        /// <summary>
        /// XMLデータ入力
        /// </summary>
        /// <param name="csPrptyXml">入力ノード</param>
        /// <returns>正常時：true、異常時：false</returns>
        public override bool XmlIN(HySXmlNode csPrptyXml)
        {
            return base.XmlIN(csPrptyXml);
        }

        /// <summary>
        /// デコードされたバージョンを取得する
        /// </summary>
        /// <returns>デコードされたバージョン</returns>
        public String GetDecodedVersion()
        {
            return this.m_sDecodedVersion;
        }

        public String GetNowVersion()
        {
            return "1.00";
        }

        public void SetNowVersion()
        {
            this.m_sDecodedVersion = this.GetNowVersion();
        }

        public override void PostDeserialize()
        {
            base.PostDeserialize();
            // The base post-processing runs first; then a differing saved version is replaced by
            // "1.00".
            if (this.GetDecodedVersion() != this.GetNowVersion())
            {
                this.SetNowVersion();
            }
        }

        #endregion

        /// <summary>
        /// Serialized with the object, so it holds the saved version until PostDeserialize.
        /// </summary>
        private String m_sDecodedVersion;
       
    }
}
