/*
 * Holds the connection setup of a cell-type model, on top of the TIME_STEP property it inherits
 * from McModelPropertyInfo. It keeps the incoming and outgoing connection lists, positional tables
 * of pattern IDs and send cell data, and two hash tables of the receive and send patterns the
 * model accepts. SetInputConnectionInfoList and SetOutputConnectionInfoList walk a linked list of
 * McModelInfo and take pattern IDs from each entry's McCellArrayTranInfoPropertyInfo. Slots they
 * cannot resolve stay null; they can be filled later through SetInputConnectionIndex or
 * SetOutputConnectionIndex, and IsAllSendCellDataSet reports whether any outgoing slot is still
 * empty. The connection lists are not serialized, so after loading only the counts and ID tables
 * remain and the lists must be set again.
 */
using System;
using System.Runtime.Serialization;
using System.Resources;
using CommonMP.HYSSOP.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.CoreImpl.Properties;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// セル型モデルのプロパティ情報
    /// </summary>
    [Serializable()]
    public class McCellModelPropertyInfo
        : McModelPropertyInfo, McCellModelPropertyIF, IDeserializationCallback
    {
        /// <summary>
        /// 受信接続の数
        /// </summary>
        protected long m_lInputNum = 0;

        /// <summary>
        /// 受信接続のID一覧
        /// </summary>
        protected HySID[] m_csInputTbl = null;

        /// <summary>
        /// 入力接続情報類リスト
        /// </summary>
        [NonSerialized]
        protected HySDataLinkedList m_csInputList = null;

        /// <summary>
        /// 送信接続の数
        /// </summary>
        protected long m_lOutputNum = 0;

        /// <summary>
        /// 送信接続のID一覧
        /// </summary>
        protected HySID[] m_csOutputTbl = null;

        /// <summary>
        /// 出力接続情報類リスト
        /// </summary>
        [NonSerialized]
        protected HySDataLinkedList m_csOutputList = null;

        /// <summary>
        /// 送信用セルデータのリスト(送信接続数で生成)
        /// </summary>
        protected McSendCellDataIF[] m_csSendCellDataTbl = null;

        /// <summary>
        /// 送信用セルデータのテーブル(ID文字列をキーとする)
        /// </summary>
        protected HySDataHashTable m_csMcSendCellDataTbl = new HySDataHashTable();

        /// <summary>
        /// 受信接続情報
        /// </summary>
        protected HySDataHashTable m_csRevPttrnTbl = new HySDataHashTable();

        /// <summary>
        /// 送信接続情報
        /// </summary>
        protected HySDataHashTable m_csSendPttrnTbl = new HySDataHashTable();

        /// <summary>
        /// NO DATA用ID
        /// </summary>
        private static readonly HySID NO_DATA = new HySID("non");

        /// <summary>
        /// 非公開コンストラクタ
        /// </summary>
        private McCellModelPropertyInfo()
            : base(null, null)
        {
            // Only stamps the current version; the base constructor, here given a null library ID
            // and model kind, does the property setup.
            SetNowVersion();
        }

        public McCellModelPropertyInfo(CommonMP.HYSSOP.CoreImpl.HSData.HySID csLibraryID, CommonMP.HYSSOP.CoreImpl.HSData.HySObjectKind csModelKind)
            : base(csLibraryID, csModelKind)
        {
            //Propertyの初期化
            this.Init();
            // Records the current format version in m_sDecodedVersion; a deserialized object
            // instead carries the version it was saved with in that field.
            this.SetNowVersion();
        }

        /// <summary>
        /// プロパティのクローン
        /// </summary>
        public override Interface.Data.McPropertyInfoRoot Clone()
        {
            // Goes through the public constructor so the new object has the TIME_STEP entry and
            // version stamp before CopyInf copies state from this object.
            McCellModelPropertyInfo csNewPropertyInfo = new McCellModelPropertyInfo(this.m_csLibraryID, this.m_csModelKind);
            csNewPropertyInfo.CopyInf(this);
            return csNewPropertyInfo;
        }

        /// <summary>
        /// Copies the inherited property entries first, then the two pattern tables. Connection
        /// lists, ID tables and send cell data are not copied, so a copy starts with zero
        /// connections until the Set...ConnectionInfoList methods are called on it.
        /// </summary>
        protected override void CopyInf(Interface.Data.McPropertyInfoRoot csOrgObj)
        {
            base.CopyInf(csOrgObj);

            // The as-cast lets a source that is not a cell model pass; then only the base part is
            // copied.
            McCellModelPropertyInfo csOrg = csOrgObj as McCellModelPropertyInfo;
            if (csOrg != null)
            {
                this.m_csRevPttrnTbl.Copy(csOrg.m_csRevPttrnTbl);
                this.m_csSendPttrnTbl.Copy(csOrg.m_csSendPttrnTbl);
            }
        }

        /// <summary>
        /// 入力接続情報類リスト取得
        /// </summary>
        /// <returns>入力接続情報類リスト</returns>
        public virtual HySDataLinkedList GetInputConnectionInfoList()
        {
            return this.m_csInputList;
        }

        /// <summary>
        /// 受信接続情報リストを設定する
        /// </summary>
        /// <param name="csList">設定するリスト</param>
        public virtual void SetInputConnectionInfoList(HySDataLinkedList csList)
        {
            // The list reference is kept, not copied, and its count fixes both m_lInputNum and the
            // ID table length, replacing any earlier table.
            this.m_csInputList = csList;
            this.m_lInputNum = this.m_csInputList.GetCount();
            this.m_csInputTbl = new HySID[this.m_lInputNum];

            this.m_csInputList.SetCursorFirst();       //カーソルを最初にもっていく
            McModelInfo csTranInfo = null;
            McCellArrayTranInfoPropertyInfo csCalProp = null;
            McTranInfoPattern csPattern = null;
            // Example: for a three-entry list where only the second entry lacks a
            // McCellArrayTranInfoPropertyInfo, the table ends as {first receive pattern ID, null,
            // third receive pattern ID}, and the null slot can be filled later with
            // SetInputConnectionIndex.
            for (long lCnt = 0; lCnt < this.m_lInputNum; lCnt++)
            {
                //後で埋めるとして無効という事にしておけばよし
                this.m_csInputTbl[lCnt] = null;

                csTranInfo = this.m_csInputList.GetCursorData() as McModelInfo;
                // Only a cell-array connection property carries a receive pattern; any other
                // property type leaves the slot null.
                csCalProp = csTranInfo.GetPropertyInfo()
                    as McCellArrayTranInfoPropertyInfo;
                if (csCalProp != null)
                {
                    csPattern = csCalProp.GetReceiveTranInfoPattern() as McTranInfoPattern;
                    if (csPattern != null)
                    {
                        this.m_csInputTbl[lCnt] = csPattern.GetPatternID();
                    }
                }

                this.m_csInputList.MoveCursorNext();    //次のデータへ移動
            }
        }

        /// <summary>
        /// 出力接続情報類リスト取得
        /// </summary>
        /// <returns>出力接続情報類リスト</returns>
        public virtual HySDataLinkedList GetOutputConnectionInfoList()
        {
            return this.m_csOutputList;
        }

        /// <summary>
        /// 送信接続情報リストを設定する
        /// </summary>
        /// <param name="csList">設定するリスト</param>
        public virtual void SetOutputConnectionInfoList(HySDataLinkedList csList)
        {
            // As on the input side, the list is held by reference, and its count sizes both the ID
            // table and the send cell data array, so the two are indexed by the same position.
            this.m_csOutputList = csList;
            this.m_lOutputNum = this.m_csOutputList.GetCount();    //リストからカウントすればいいじゃないの
            this.m_csOutputTbl = new HySID[this.m_lOutputNum];    //IDテーブルもリスト数だけ確保

            this.m_csSendCellDataTbl = new McSendCellDataIF[this.m_lOutputNum];    //記憶域作成
            this.m_csOutputList.SetCursorFirst();       //カーソルを最初にもっていく
            McModelInfo csTranInfo = null;
            McCellArrayTranInfoPropertyInfo csCalProp = null;
            McTranInfoPattern csPattern = null;
            for (long lCnt = 0; lCnt < this.m_lOutputNum; lCnt++)
            {
                //後で埋めるSendCellDataの設定
                this.m_csOutputTbl[lCnt] = null;

                csTranInfo = this.m_csOutputList.GetCursorData() as McModelInfo;
                csCalProp = csTranInfo.GetPropertyInfo() as McCellArrayTranInfoPropertyInfo;
                if (csCalProp != null)
                {
                    csPattern = csCalProp.GetSendTranInfoPattern() as McTranInfoPattern;
                    if (csPattern != null)
                    {
                        this.m_csOutputTbl[lCnt] = csPattern.GetPatternID();   //IDは取り敢えず上から順
                        // Each resolved outgoing connection gets a fresh McSendCellData bound to
                        // its send pattern; unresolved positions keep null in both this array and
                        // m_csOutputTbl.
                        this.m_csSendCellDataTbl[lCnt] = new McSendCellData();
                        this.m_csSendCellDataTbl[lCnt].SetTranInfoPattern(csPattern);
                        // The ID is the position as text, e.g. "2" for the third entry, not the
                        // pattern ID stored in m_csOutputTbl.
                        this.m_csSendCellDataTbl[lCnt].SetID(new HySID(lCnt.ToString()));
                    }
                }

                this.m_csOutputList.MoveCursorNext();    //次のデータへ移動
            }
        }

        /// <summary>
        /// 接続元の数取得
        /// </summary>
        /// <returns>接続元の数</returns>
        public virtual long GetInputConnectionNumber()
        {
            return this.m_lInputNum;
        }

        /// <summary>
        /// 接続元IDセット
        /// </summary>
        /// <param name="lIdxNo">セットするインデックス</param>
        /// <param name="csConnectionID">入力接続情報ID</param>
        public virtual void SetInputConnectionIndex(long lIdxNo, HySID csConnectionID)
        {
            // Indices outside the table are ignored without error. The table is null until
            // SetInputConnectionInfoList has run or the object has been deserialized, so one of
            // these must come first.
            if (lIdxNo >= 0 && lIdxNo < this.m_csInputTbl.Length)
            {
                this.m_csInputTbl[lIdxNo] = csConnectionID;
            }
        }

        /// <summary>
        /// 接続先の数取得
        /// </summary>
        /// <returns>接続先の数</returns>
        public virtual long GetOutputConnectionNumber()
        {
            return this.m_lOutputNum;
        }

        /// <summary>
        /// 接続先IDセット
        /// </summary>
        /// <param name="lIdxNo">インデックス番号</param>
        /// <param name="csConnectionID">出力接続情報ID</param>
        public virtual void SetOutputConnectionIndex(long lIdxNo, HySID csConnectionID)
        {
            // Same rule as SetInputConnectionIndex: out-of-range indices are dropped silently, and
            // the table must already exist. Filling the last null slot here is what makes
            // IsAllSendCellDataSet return true.
            if (lIdxNo >= 0 && lIdxNo < this.m_csOutputTbl.Length)
            {
                this.m_csOutputTbl[lIdxNo] = csConnectionID;
            }
        }
        /// <summary>
        /// 送信用セルデータ設定
        /// </summary>
        /// <param name="csSendCellDataID">送信用セルデータID</param>
        /// <param name="csSendCellData">送信用セルデータ</param>
        public virtual void SetSendCellData(HySID csSendCellDataID, McSendCellDataIF csSendCellData)
        {
            // Stores into the ID-keyed hash table, which is separate from the positional array
            // built by SetOutputConnectionInfoList; FindSendCellData searches this table, not that
            // array.
            m_csMcSendCellDataTbl.AddObject(csSendCellDataID.GetString(), csSendCellData);
        }

        /// <summary>
        /// 送信用セルデータのリストを取得
        /// </summary>
        /// <returns>送信用セルデータのリスト</returns>
        public virtual CommonMP.BELVOLOR.Interface.Data.McSendCellDataIF[]
            CreateSendCellData()
        {
            // Returns the stored array itself, not a copy, so changes the caller makes show up
            // here; it is null before SetOutputConnectionInfoList has run.
            return this.m_csSendCellDataTbl;
        }
        /// <summary>
        /// Searches the table filled by SetSendCellData for the first entry whose send pattern data
        /// kind equals the model kind of csTranInfo. On a match it writes that entry's key back
        /// into csID as a new HySID; with no match it returns null and leaves csID unchanged.
        /// </summary>
        protected virtual McSendCellData
            FindSendCellData(McModelInfo csTranInfo, ref HySID csID)
        {
            McSendCellData csData = null;

            HySDataLinkedList csKeyList = m_csMcSendCellDataTbl.GetKeyList();
            HySDataLinkedList csDataList = m_csMcSendCellDataTbl.GetDataList();
            if (csKeyList == null || csDataList == null)
            {
                return csData;
            }

            long lNum = csDataList.GetCount();
            csDataList.SetCursorFirst();
            for (long lCnt = 0;  lCnt < lNum; lCnt++)
            {
                McSendCellData csWork = csDataList.GetCursorData() as McSendCellData;

                //モデル種別が同じ場合
                if (csTranInfo.GetModelKind().Equals(
                    csWork.GetTranInfoPattern().GetTranDataKind()))
                {
                    long lDim1Num = 0;
                    long lDim2Num = 0;
                    long lDim3Num = 0;
                    long lCalDim = 0;
                    csWork.GetDimension(ref lDim1Num, ref lDim2Num, ref lDim3Num, ref lCalDim);

                    McCellArrayTranInfoPropertyInfo csWorkTranInfo
                        = csTranInfo.GetPropertyInfo() as McCellArrayTranInfoPropertyInfo;
                    // The property of csTranInfo is the same on every pass, so if it is not a
                    // cell-array property no entry can match and the result is null.
                    if (csWorkTranInfo != null)
                    {
                        long lDim1 = 0;
                        long lDim2 = 0;
                        long lDim3 = 0;
                        lDim1 = csWorkTranInfo.GetDim1();
                        lDim2 = csWorkTranInfo.GetDim2();
                        lDim3 = csWorkTranInfo.GetDim3();
                        long lDimInCell = csWorkTranInfo.GetDimInCell();

                        //同一の接続情報名であれば、当然にDim,CalDimが
                        //一致するはずと言う前提
                        csData = csWork;
                        // The key is fetched at the same position lCnt as the cursor data, which
                        // relies on the table's key list and data list being in the same order.
                        csID = new HySID(((HySString)csKeyList.GetData(lCnt)).ToString());
                        break;
                    }
                }
                csDataList.MoveCursorNext();
            }
            return csData;
        }

        /// <summary>
        /// 送信用接続情報類がすべて生成されているかを確認する
        /// </summary>
        /// <returns>接続が有るかないか</returns>
        public virtual bool IsAllSendCellDataSet()
        {
            bool bRet = true;
            // Only m_csOutputTbl is checked. With zero outgoing connections, including before
            // SetOutputConnectionInfoList, the loop does not run and the result is true.
            for (long lOusIdx = 0; lOusIdx < this.m_lOutputNum; lOusIdx++)
            {
                if (this.m_csOutputTbl[lOusIdx] == null)
                {
                    bRet = false;
                    break;
                }
            }
            return bRet;
        }

        public virtual McTranInfoPatternPropertyIF CreateTranInforPattern(
        HySID csID, HySObjectKind csTranInfoKind, String sName)
        {
            // Only builds the pattern object; it is not registered until it is passed to
            // AddReceivePattern or AddSendPattern.
            return new McTranInfoPattern(csID, csTranInfoKind, sName);
        }

        /// <summary>
        /// 受信するデータのパターンを追加
        /// </summary>
        /// <param name="csPtn">追加する受信パターン</param>
        public virtual void
            AddReceivePattern(McTranInfoPatternPropertyIF csPtn)
        {
            // Keyed by the pattern ID string, so GetReceivePattern finds it with any HySID of the
            // same text.
            this.m_csRevPttrnTbl.AddObject(csPtn.GetPatternID().GetString(), csPtn);
        }

        /// <summary>
        /// 受信可能な接続情報の数を取得する
        /// </summary>
        /// <returns>受信可能な接続情報の数</returns>
        public virtual long GetReceivePatternNumber()
        {
            return this.m_csRevPttrnTbl.GetCount();
        }

        /// <summary>
        /// 受信可能な接続情報リストを取得する
        /// </summary>
        /// <returns>受信可能な接続情報リスト</returns>
        public virtual HySDataLinkedList GetReceivePatternList()
        {
            // Unlike GetSendPatternList, the table's data list is returned as is, with no
            // empty-list fallback.
            return this.m_csRevPttrnTbl.GetDataList();
        }

        /// <summary>
        /// 特定IDの受信するデータのパターンを取得
        /// </summary>
        /// <param name="csID">受信するデータのパターンのID</param>
        /// <returns>受信するデータのパターン</returns>
        public virtual McTranInfoPatternPropertyIF
            GetReceivePattern(HySID csID)
        {
            return this.m_csRevPttrnTbl.GetObject(csID.GetString()) as McTranInfoPatternPropertyIF;
        }

        /// <summary>
        /// 送出するデータのパターンを追加
        /// </summary>
        /// <param name="csPtn">追加する送出パターン</param>
        public virtual void
            AddSendPattern(McTranInfoPatternPropertyIF csPtn)
        {
            this.m_csSendPttrnTbl.AddObject(csPtn.GetPatternID().GetString(), csPtn);
        }

        /// <summary>
        /// 送信可能な接続情報の数を取得する
        /// </summary>
        /// <returns>送信可能な接続情報の数</returns>
        public virtual long GetSendPatternNumber()
        {
            return this.m_csSendPttrnTbl.GetCount();
        }

        /// <summary>
        /// 送信可能な接続情報リストを取得する
        /// </summary>
        /// <returns>送信可能な接続情報リスト</returns>
        public virtual HySDataLinkedList GetSendPatternList()
        {
            HySDataLinkedList csList = m_csSendPttrnTbl.GetDataList();
            if (csList == null)
            {
                // Callers always get a list, an empty one when the table yields none, so they can
                // iterate without a null check.
                csList = new HySDataLinkedList();
            }
            return csList;
        }

        /// <summary>
        /// 特定IDの送出するデータのパターンを取得
        /// </summary>
        /// <param name="csID">送出するデータのパターンのID</param>
        /// <returns>送出するデータのパターン</returns>
        public virtual McTranInfoPatternPropertyIF
            GetSendPattern(HySID csID)
        {
            return this.m_csSendPttrnTbl.GetObject(csID.GetString()) as McTranInfoPatternPropertyIF;
        }

        /// <summary>
        /// デコードされたバージョンを取得する
        /// </summary>
        /// <returns>デコードされたバージョン</returns>
        public string GetDecodedVersion()
        {
            return this.m_sDecodedVersion;
        }

        public string GetNowVersion()
        {
            // Current format version text that PostDeserialize compares the stored stamp against.
            return "1.00";
        }

        public void SetNowVersion()
        {
            this.m_sDecodedVersion = this.GetNowVersion();
        }

        public override void PostDeserialize()
        {
            base.PostDeserialize();
            // An object saved under another version text has its stamp replaced by "1.00"; no
            // field conversion happens here.
            if (this.GetDecodedVersion() != this.GetNowVersion())
            {
                this.SetNowVersion();
            }
        }

        #region IDeserializationCallback メンバ

        /// <summary>
        /// デシリアライズ後、コールバックメソッド
        /// </summary>
        /// <param name="csObj"></param>
        void IDeserializationCallback.OnDeserialization(object csObj)
        {
            // Both lists are NonSerialized and are cleared here. After loading, only the counts
            // and ID tables remain, and the lists must be supplied again through the
            // Set...ConnectionInfoList methods.
            this.m_csInputList = null;
            this.m_csOutputList = null;
            this.PostDeserialize();
        }
        #endregion

        /// <summary>
        /// Not marked NonSerialized, so it holds the version the object was saved with until
        /// PostDeserialize updates it.
        /// </summary>
        private String m_sDecodedVersion;
    }
}
