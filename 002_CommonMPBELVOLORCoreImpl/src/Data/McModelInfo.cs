/*
 * Describes one model in a library. Its identity (library ID, division, classification, model kind
 * and name) is fixed at construction, while descriptive text, property info and initial info are
 * attached afterwards through setters. Every setter stores the given reference as is and the
 * getters return that same reference, so objects handed in stay shared with the caller. Version,
 * summary, creator, icon name and manual file name can be set here but have no getters in this
 * class.
 */
using System;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// モデル情報：ライブラリID、区分、分類、モデル種別、名称と説明、プロパティ
    /// </summary>
    [Serializable]
    public class McModelInfo : HySDataRoot
    {
        /// <summary>ライブラリID</summary>
        protected HySID m_csLibraryID;
        /// <summary>区分</summary>
        protected HySObjectKind m_csDivision;
        /// <summary>分類</summary>
        protected HySObjectKind m_csClassification;
        /// <summary>モデル種別</summary>
        protected HySObjectKind m_csModelKind;
        /// <summary>モデル名称</summary>
        protected HySString m_csModelName;
        /// <summary>バージョン</summary>
        protected string m_sVersion;
        /// <summary>概要</summary>
        protected string m_sSummary;
        /// <summary>作成者</summary>
        protected string m_sCreator;
        /// <summary>アイコン名</summary>
        protected string m_sIconName;
        /// <summary>マニュアルファイル名</summary>
        protected string m_sManualFileName;
        /// <summary>プロパティ情報</summary>
        protected McPropertyInfoRoot m_csPropertyInfo;
        /// <summary>初期情報</summary>
        protected McPropertyInfoRoot m_csInitialInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McModelInfo(HySIdentifier csLibraryID, HySObjectKind csDivision, HySObjectKind csClassification,
                           HySObjectKind csModelKind, HySString csModelName)
        {
            // The cast requires the identifier to be an HySID or null; any other HySIdentifier
            // implementation throws InvalidCastException here.
            m_csLibraryID = (HySID)csLibraryID;
            m_csDivision = csDivision;
            m_csClassification = csClassification;
            m_csModelKind = csModelKind;
            m_csModelName = csModelName;
        }
        /// <summary>ライブラリIDを取得する</summary>
        public HySID GetLibraryID()
        {
            return m_csLibraryID;
        }
        /// <summary>モデル種別を取得する</summary>
        public HySObjectKind GetModelKind()
        {
            return m_csModelKind;
        }
        /// <summary>モデル名称を取得する</summary>
        public HySString GetModelName()
        {
            return m_csModelName;
        }
        /// <summary>バージョンを設定する</summary>
        public void SetVersionInf(string sVersion)
        {
            m_sVersion = sVersion;
        }
        /// <summary>概要を設定する</summary>
        public void SetSummaryInf(string sSummary)
        {
            m_sSummary = sSummary;
        }
        /// <summary>作成者を設定する</summary>
        public void SetCreatorInf(string sCreator)
        {
            m_sCreator = sCreator;
        }
        /// <summary>アイコン名を設定する</summary>
        public void SetIconName(string sIconName)
        {
            m_sIconName = sIconName;
        }
        /// <summary>マニュアルファイル名を設定する</summary>
        public void SetManualFileName(string sManualFileName)
        {
            m_sManualFileName = sManualFileName;
        }
        /// <summary>プロパティ情報を取得する</summary>
        public McPropertyInfoRoot GetPropertyInfo()
        {
            // Null until SetPropertyInfo is called.
            return m_csPropertyInfo;
        }
        /// <summary>プロパティ情報を設定する</summary>
        public void SetPropertyInfo(McPropertyInfoRoot csPropertyInfo)
        {
            // The object is held, not cloned, so later edits by the caller show through
            // GetPropertyInfo; clone it first when an independent copy is needed.
            m_csPropertyInfo = csPropertyInfo;
        }
        /// <summary>初期情報を取得する</summary>
        public McPropertyInfoRoot GetInitialInfo()
        {
            // Null until SetInitialInfo is called.
            return m_csInitialInfo;
        }
        /// <summary>初期情報を設定する</summary>
        public void SetInitialInfo(McPropertyInfoRoot csInitialInfo)
        {
            // Held by reference in the same way as the property info.
            m_csInitialInfo = csInitialInfo;
        }
    }
}
