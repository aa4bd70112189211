/*
 * Records how a model's parameter files were generated: the project name, the ID of the library
 * used, the kind of software the files are for, and a table mapping keys to parameter file names.
 * Keys given as plain strings or as HySObjectKind are turned into HySString before reaching the
 * table, the latter through their string form, so both kinds of key share one table. SetInfo
 * removes any existing entry before adding, GetInfo copies a found name into the caller's object,
 * and the version string is reset after deserialization.
 */
using System;

using CommonMP.HYSSOP.CoreImpl;
using CommonMP.HYSSOP.Interface;

using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.Interface.Data;


namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// モデル用パラメータファイル名管理用のクラス
    /// 各モデルごとにパラメータファイル名を管理する
    /// 
    /// 文字列をキーにしてパラメータファイル名と対で管理する
    /// </summary>
    [Serializable]
	public class         McModelDataGenerationInfo : McModelDataGenerationInfoIF
	{
        protected HySID     m_csLibraryID;                  // 使用した設定ライブラリのID
        protected HySObjectKind  m_csModelKind;             // 作られたパラメータファイルが使われるソフトのKind

        /// <summary>
        /// Defaults to "SampleSCF" until SetProjectName is called. Both setters change this
        /// object's contents rather than replacing it.
        /// </summary>
        protected HySString m_csProjectName = new HySString("SampleSCF");

        // パラメータファイル名をキーとして入れておく
        protected HySDataHashTable    m_csParameterFileTable =
            new        HySDataHashTable();

        public McModelDataGenerationInfo()
        {
            SetNowVersion();
        }

        public virtual void         SetProjectName(HySString csName)
        {
            m_csProjectName.SetString(csName);
        }
        public virtual void         SetProjectName(string sName)
        {
            m_csProjectName.SetChar(sName);
        }
        /// <summary>
        /// Returns the field itself, so a caller changing the returned object changes the stored
        /// name.
        /// </summary>
        public virtual HySString    GetProjectName()
        {
            return    m_csProjectName;
        }

        public virtual void        SetLibraryID(HySID csLibraryID)
        {
            // Keeps the caller's reference as is.
            m_csLibraryID = csLibraryID;
        }
        public virtual HySID    GetLibraryID()
        {
            return    m_csLibraryID;
        }

        /// <summary>
        /// Stores and returns the HySObjectKind reference for the software kind unchanged.
        /// </summary>
        public virtual void        SetGeneratorKind(        HySObjectKind csModelKind)        {            m_csModelKind = csModelKind;        }        public virtual HySObjectKind    GetGeneratorKind()        {            return    m_csModelKind;        }


        protected virtual void     AddInfo(HySString csKey, HySString csParameterFileName)
        {
            m_csParameterFileTable.AddObject(csKey, csParameterFileName);
        }
        public virtual void     AddInfo(string csKey, string csParameterFileName)
        {
            AddInfo(new HySString(csKey), new HySString(csParameterFileName));
        }
        /// <summary>
        /// Keys by the kind's string form, so AddInfo with a kind and AddInfo with the same text as
        /// a string reach the same entry.
        /// </summary>
        public virtual void     AddInfo(HySObjectKind csKey, HySString csParameterFileName)
        {
            m_csParameterFileTable.AddObject
                ((HySString)csKey.GetString(), csParameterFileName);
        }

        protected virtual void     SetInfo(HySString csKey, HySString csParameterFileName)
        {
            // Looks the key up first and deletes any entry found, so the new name replaces the old
            // one. For example, SetInfo("Rain", "a.prm") followed by SetInfo("Rain", "b.prm")
            // leaves only "b.prm" under "Rain".
            HySString    csTemp = new HySString("");
            bool            bResult = GetInfo(csKey, ref csTemp);
            if(bResult)
            {
                DeleteInfo(csKey);
            }
            AddInfo(csKey, csParameterFileName);
        }
        public virtual void     SetInfo(string sKey, string sParameterFileName)
        {
            SetInfo(new HySString(sKey), new HySString(sParameterFileName));
        }
        public virtual void     SetInfo(HySObjectKind csKey, HySString csParameterFileName)
        {
            SetInfo((HySString)csKey.GetString(), csParameterFileName);
        }

        protected virtual void     DeleteInfo(HySString csKey)
        {
            m_csParameterFileTable.DeleteData(csKey);
        }
        public virtual void     DeleteInfo(string sKey)
        {
            DeleteInfo(new HySString(sKey));
        }
        public virtual void     DeleteInfo(HySObjectKind csKey)
        {
            m_csParameterFileTable.DeleteData((HySString)csKey.GetString());
        }

        public virtual bool     GetInfo(HySString csKey, ref HySString    csParameterFileName)
        {
            bool    bResult = false;

            // A missing key or a non-HySString entry gives false and leaves csParameterFileName
            // unchanged. On success the text is copied into the caller's object, which must
            // therefore not be null.
            HySString    csTemp = m_csParameterFileTable.GetObject(csKey) as HySString;

            if(csTemp != null)
            {
                csParameterFileName.SetString(csTemp);
                bResult = true;
            }
            return    bResult;
        }
        public virtual bool     GetInfo(string sKey, ref string sParameterFileName)
        {
            HySString csTemp = new HySString("");
            bool bResult = GetInfo(new HySString(sKey), ref csTemp);
            if (bResult)
            {
                // On false the caller's string keeps whatever it held before.
                sParameterFileName = csTemp.ToString();
            }
            return bResult;
        }
        public virtual bool     GetInfo(HySObjectKind csKey, ref HySString    csParameterFileName)
        {
            bool    bResult = false;

            HySString    csTemp = m_csParameterFileTable.GetObject
                            ((HySString)csKey.GetString()) as HySString;

            if(csTemp != null)
            {
                csParameterFileName.SetString(csTemp);
                bResult = true;
            }
            return    bResult;
        }

        public virtual void     Clear()
        {
            // Empties the file table only; the project name, library ID and kind are kept.
            m_csParameterFileTable.ClearAllObject();
        }

        #region HySVersionManagement メンバ

        private string m_sDecodedVersion;
        public string GetDecodedVersion()
        {
            return this.m_sDecodedVersion;
        }
        public string GetNowVersion()
        {
            return "1.00";
        }
        public void SetNowVersion()
        {
            m_sDecodedVersion = this.GetNowVersion();
        }

        #endregion

        #region HySDataRoot メンバ
        public virtual void PostDeserialize()
        {
            // After deserialization, a stored version other than "1.00" is replaced by it.
            if (GetDecodedVersion() != GetNowVersion())
            { // 旧バージョンで作られたデータを読み込んだ場合
                SetNowVersion();
            }
        }
        // IDeserializationCallback メンバの明示的な実装
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object csObj)
        {
            PostDeserialize();
        }

        #endregion
    }
}
