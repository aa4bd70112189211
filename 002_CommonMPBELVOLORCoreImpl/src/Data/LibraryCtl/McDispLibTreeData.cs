/*
 * Holds the model library set and the library category selection as two separately serializable
 * objects, and McDispLibTreeData pairs one of each through plain setters and getters.
 * McLibCategoryData keeps an ordered ID list plus three hashtables keyed by the same HySString ID,
 * for type, name and child nodes. McModelLibraryData keeps an ID, a name and four append-only
 * lists of McModelInfo. All three classes stamp a decoded version string after deserialization:
 * OnDeserialization calls PostDeserialize, which replaces any stored value other than "1.00",
 * including a missing one, with "1.00".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Utility;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data.LibraryCtl
{
    /// <summary>
    /// 入出力設定画面のツリー表示後方互換が効かないため
    /// ライブラリ一式情報と情報選択情報を別のクラスに分離して持つ。
    /// </summary>
	[Serializable]
    public class McDispLibTreeData: 
        HySDataRoot,
        HySVersionManagement
	{
        /// <summary>モデルライブラリ一式</summary>
        protected McModelLibraryData m_csModelLibraryData;
        /// <summary>ライブラリ選択情報（ライブラリカテゴリ）</summary>
        protected McLibCategoryData m_csLibCategoryData;
        #region バージョン間の後方互換用
        /// <summary>
        /// Null on a newly constructed object, because the constructor does not call SetNowVersion.
        /// It becomes "1.00" only after SetNowVersion or PostDeserialize runs.
        /// </summary>
        private string m_sDecodedVersion;

        /// <summary>
        /// モデルライブラリデータ情報を設定する
        /// </summary>
        /// <param name="csModelLibraryData">モデルライブラリ一式</param>
        public void SetModelLibraryData(McModelLibraryData csModelLibraryData)
        {
            // Stores the reference as given. Null is accepted, and it is what GetModelLibraryData
            // returns until a value is set.
            m_csModelLibraryData = csModelLibraryData;
        }

        /// <summary>
        /// モデルライブラリデータ情報を取得する
        /// </summary>
        /// <returns>モデルライブラリ一式</returns>
        public McModelLibraryData GetModelLibraryData()
        {
            return m_csModelLibraryData;
        }

        /// <summary>
        /// ライブラリカテゴリ情報を設定する
        /// </summary>
        /// <param name="csLibCategoryData">ライブラリカテゴリ</param>
        public void SetLibCategoryData(McLibCategoryData csLibCategoryData)
        {
            // Accepts null. The default constructor leaves this field null, so callers of
            // GetLibCategoryData must handle null until it is set.
            m_csLibCategoryData = csLibCategoryData;
        }

        /// <summary>
        /// ライブラリカテゴリ情報を取得する
        /// </summary>
        /// <returns>ライブラリカテゴリ</returns>
        public McLibCategoryData GetLibCategoryData()
        {
            return m_csLibCategoryData;
        }

        /// <summary>
        /// 復号時のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        /// <summary>
        /// 現在のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetNowVersion()
        {
            // Fixed current format version. PostDeserialize compares the stored string against
            // this value by string equality.
            return "1.00";
        }

        /// <summary>
        /// 現在バージョンのセット
        /// </summary>
        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

        /// <summary>
        /// デシリアライズ完了後の処理(自動実行)
        /// </summary>
        public virtual void PostDeserialize()
        {
            // Any stored value other than "1.00" enters this block. For example, null read from
            // data saved without a version passes through the empty null branch and is then
            // stamped "1.00".
            if(GetDecodedVersion() != GetNowVersion())
            {
                string sDecodedVersion = GetDecodedVersion();
                // Both branches are empty, so no field is converted and every stored version is
                // accepted as it is before the stamp below.
                if(sDecodedVersion == null)
                {
                        //現状、バージョン記述なしは1.00と見なす。
                        //空データは見なさない
                }
                else if(sDecodedVersion == "1.00")
                {
                    //新規作成したためバージョンが違うことはありえないが…
                }

                //最後に最新のバージョンを設定する
                SetNowVersion();
            }
        }

        /// <summary>
        /// デシリアライズ完了後の処理(自動実行)
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            // The formatter calls this once the object graph has been deserialized, so the version
            // stamp is applied after all fields are restored.
            PostDeserialize();
        }
        #endregion
        ///<summary>初期化処理</summary>
		public McDispLibTreeData()
		{
		}
	}

    /// <summary>
    /// ライブラリ分類情報
    /// </summary>
	[Serializable]
    public class McLibCategoryData:
        HySDataRoot,
        HySVersionManagement
    {
        #region メンバ
        ///<summary>ID</summary>
		private IList m_csID = null;
        
        ///<summary>種類</summary>
		private Hashtable m_csType = null;
        
        ///<summary>名称</summary>
		private Hashtable m_csName = null;
        
        ///<summary>子ノードリスト</summary>
		private Hashtable m_csChildNodeList = null;

        #region バージョン間の後方互換用
        /// <summary>
        /// Null until SetNowVersion or PostDeserialize runs, because the constructor does not set
        /// it.
        /// </summary>
        private string m_sDecodedVersion;
        #endregion

        ///<br>Note     : コンストラクタ </br>
		public McLibCategoryData()
		{
			// The ID list keeps insertion order for enumeration, while the three hashtables give
			// lookup by the same ID. All four are created here so AddData never meets a null
			// collection.
			m_csID               = new ArrayList();
			m_csType             = new Hashtable();
			m_csName             = new Hashtable();
			m_csChildNodeList     = new Hashtable();
		}
        #endregion
        #region メソッド
		///<br>Note     : 追加処理 </br>
        ///<br></br>
		public void AddData(HySString csID, HySString csType, HySString csName)
		{
			// A repeated ID is appended to the list again while its hashtable entries are
			// overwritten. GetID then reports that ID twice, but the lookups return only the
			// latest type and name.
			m_csID.Add(csID);
			m_csType[csID] = csType;
			m_csName[csID] = csName;
		}

		///<br>Note     : 追加処理 </br>
        ///<br></br>
		public void AddChildNodeList(HySString csID,  List<McLibInfoNode> csChildNodeList)
		{
			// Independent of AddData: child nodes may be stored for an ID that has no type or
			// name, and a later call for the same ID replaces the stored list.
			m_csChildNodeList[csID] = csChildNodeList;
		}

        ///<br>Note     : 取得処理(配列(Collections))</br>
        ///<br></br>
		public IList GetID()
		{
			// Returns the internal list rather than a copy, so changes made through it alter this
			// object's ID order and contents.
			return m_csID;
		}

		//---------------------------------------
		#region<Get><値のみ格納する技術>
		///<br>Note     : 取得処理(単数(HySString)</br>
        ///<br></br>
		public HySString GetType(HySString csID)
		{
			// Hashtable lookup by the HySString key, so it depends on HySString's own equality. An
			// unknown ID yields null rather than an exception.
			return (HySString)m_csType[csID];
		}	
		
		///<br>Note     : 取得処理(単数(HySString)</br>
        ///<br></br>
		public HySString GetName(HySString csID)
		{
			// Same lookup rule as GetType: null for an ID never passed to AddData.
			return (HySString)m_csName[csID];
		}	
		
		///<br>Note     : 取得処理(単数(List))</br>
        ///<br></br>
		public List<McLibInfoNode> GetChildNodeList(HySString csID)
		{
			// Returns null when no child list was stored for the ID, including IDs added only
			// through AddData.
			return (List<McLibInfoNode>)m_csChildNodeList[csID];
		}	
		#endregion

        #region バージョン間の後方互換用
        /// <summary>
        /// 復号時のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        /// <summary>
        /// 現在のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetNowVersion()
        {
            return "1.00";
        }

        /// <summary>
        /// 現在バージョンのセット
        /// </summary>
        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

        /// <summary>
        /// デシリアライズ完了後の処理(自動実行)
        /// </summary>
        public virtual void PostDeserialize()
        {
            // Same rule as the other versioned classes here: anything but "1.00", null included,
            // is replaced by "1.00" without conversion.
            if(GetDecodedVersion() != GetNowVersion())
            {
                string sDecodedVersion = GetDecodedVersion();
                if(sDecodedVersion == null)
                {
                        //現状、バージョン記述なしは1.00と見なす。
                        //空データは見なさない
                }
                else if(sDecodedVersion == "1.00")
                {
                    //新規作成したためバージョンが違うことはありえないが…
                }

                //最後に最新のバージョンを設定する
                SetNowVersion();
            }
        }

        /// <summary>
        /// デシリアライズ完了後の処理(自動実行)
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            PostDeserialize();
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// モデルライブラリ情報
    /// </summary>
	[Serializable]
    public class McModelLibraryData:
        HySDataRoot,
        HySVersionManagement
    {
        #region メンバ
        ///<summary>ライブラリID</summary>
        protected HySID m_csLibraryID;
        ///<summary>ライブラリデータ名</summary>
        protected HySString m_csLibraryDataName;


        ///<summary>モデル計算タブ情報</summary>
        protected HySDataLinkedList m_csCalModelList = new HySDataLinkedList();
        ///<summary>モデル入力タブ情報</summary>
        protected HySDataLinkedList m_csInputModelList = new HySDataLinkedList();
        ///<summary>モデル出力タブ情報</summary>
        protected HySDataLinkedList m_csOutputModelList = new HySDataLinkedList();
        ///<summary>受取物質情報タブ情報</summary>
        protected HySDataLinkedList m_csTranInfoList = new HySDataLinkedList();

        ///<summary>更新履歴</summary>
        protected McReleaseLibData m_csLibReleaseNote;

        #region バージョン間の後方互換用
        /// <summary>
        /// Null until SetNowVersion or PostDeserialize runs, because the constructor does not set
        /// it.
        /// </summary>
        private string m_sDecodedVersion;
        #endregion

        #endregion

        #region パブリック メソッド
        public McModelLibraryData()
        {
            // The name starts as an empty HySString rather than null, while the library ID stays
            // null until SetLibraryID is called.
            m_csLibraryDataName = new HySString("");
        }

        /// <summary>
        /// ライブラリIDの設定
        /// </summary>
        /// <param name="csID">ライブラリID</param>
        public void SetLibraryID(HySID csID)
        {
            m_csLibraryID = csID;
        }

        /// <summary>
        /// ライブラリIDの取得
        /// </summary>
        /// <returns>ライブラリID</returns>
        public HySID GetLibraryID()
        {
            return m_csLibraryID;
        }

        /// <summary>
        /// モデルライブラリ名の設定
        /// </summary>
        /// <param name="csLibraryDataName">モデルライブラリ名</param>
        public void SetLibraryDataName(HySString csLibraryDataName)
        {
        	m_csLibraryDataName = csLibraryDataName;
        }

        /// <summary>
        /// モデルライブラリ名の取得
        /// </summary>
        /// <returns>モデルライブラリ名</returns>
        public HySString GetLibraryDataName()
        {
            return m_csLibraryDataName;
        }

        /// <summary>
        /// モデル計算情報の追加
        /// </summary>
        /// <param name="csModelInfo">モデル情報</param>
        public void AddCalModelInfo(McModelInfo csModelInfo)
        {
            // Appends at the tail, so GetCalModelInfo lists entries in the order they were added.
            // This method does no duplicate check.
            m_csCalModelList.AddLast(csModelInfo);
        }

        /// <summary>
        /// モデル入力情報の追加
        /// </summary>
        /// <param name="csModelInfo">モデル情報</param>
        public void AddInputModelnfo(McModelInfo csModelInfo)
        {
            // Same append-at-tail rule as AddCalModelInfo, applied to the input tab list.
            m_csInputModelList.AddLast(csModelInfo);
        }

        /// <summary>
        /// モデル出力情報の追加
        /// </summary>
        /// <param name="csModelInfo">モデル情報</param>
        public void AddOutputModelInfo(McModelInfo csModelInfo)
        {
            // Same append-at-tail rule, applied to the output tab list.
            m_csOutputModelList.AddLast(csModelInfo);
        }

        /// <summary>
        /// 受取物質情報の追加
        /// </summary>
        /// <param name="csModelInfo">モデル情報</param>
        public void AddTranInfo(McModelInfo csModelInfo)
        {
            // Same append-at-tail rule, applied to the received substance list.
            m_csTranInfoList.AddLast(csModelInfo);
        }

        /// <summary>
        /// モデル計算情報の取得
        /// </summary>
        /// <returns>モデル情報リスト</returns>        
        public HySDataLinkedList GetCalModelInfo()
        {
            // Returns the live list, not a copy, so a caller's changes affect this object. The
            // same holds for the three getters below.
            return m_csCalModelList;
        }

        /// <summary>
        /// モデル入力情報の取得
        /// </summary>
        /// <returns>モデル情報リスト</returns>
        public HySDataLinkedList GetInputModelInfo()
        {
            return m_csInputModelList;
        }

        /// <summary>
        /// モデル出力情報の取得
        /// </summary>
        /// <returns>モデル情報リスト</returns>
        public HySDataLinkedList GetOutputModelInfo()
        {
            return m_csOutputModelList;
        }

        /// <summary>
        ///受取物質情報の取得
        /// </summary>
        /// <returns>モデル情報リスト</returns>
        public HySDataLinkedList GetTranInfo()
        {
            return m_csTranInfoList;
        }

        #region バージョン間の後方互換用
        /// <summary>
        /// 復号時のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        /// <summary>
        /// 現在のバージョン
        /// </summary>
        /// <returns>バージョン情報</returns>
        public string GetNowVersion()
        {
            return "1.00";
        }

        /// <summary>
        /// 現在バージョンのセット
        /// </summary>
        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

        /// <summary>
        /// デシリアライズ完了後の処理(自動実行)
        /// </summary>
        public virtual void PostDeserialize()
        {
            // Same version rule as the other classes: any value other than "1.00" ends as "1.00".
            if(GetDecodedVersion() != GetNowVersion())
            {
                string sDecodedVersion = GetDecodedVersion();
                if(sDecodedVersion == null)
                {
                        //現状、バージョン記述なしは1.00と見なす。
                        //空データは見なさない
                }
                else if(sDecodedVersion == "1.00")
                {
                    //新規作成したためバージョンが違うことはありえないが…
                }

                //最後に最新のバージョンを設定する
                SetNowVersion();
            }
        }

        /// <summary>
        /// デシリアライズ完了後の処理(自動実行)
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            PostDeserialize();
        }
        #endregion
        #endregion
    }
}
