/*
 * Builds a table of model factories keyed by library ID and routes creation requests to them. The
 * constructor registers the built-in system factory first. It then reads the library list file
 * under the home directory and passes each listed DLL to LoadLibrary, which instantiates the
 * assembly's entry class, asks it for a factory and appends that factory's model infos to one
 * shared list. Element and transfer-data requests are served only by a McSystemModelFactory, while
 * model, calc-info and property requests go to any registered factory. An unknown ID or kind gives
 * null.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR._SYSTEM_;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// モデルファクトリの集合：ホーム\conf\McModelLibrary.cfg に並ぶモデルライブラリ（DLL名、#はコメント）を読み込み、
    /// ライブラリID・モデル種別でモデルを生成する
    /// </summary>
    public class McModelFactorySet
    {
        /// <summary>モデルライブラリ一覧ファイル</summary>
        public static readonly string MODEL_LIBRARY_LIST = @"\conf\McModelLibrary.cfg";
        /// <summary>ライブラリの入口クラス</summary>
        public static readonly string FACTORY_CREATOR = "CommonMP.BELVOLOR._SYSTEM_.BELVOLOR_MODEL_FACTORY_CREATOR_IMPLE";

        /// <summary>ライブラリID毎のファクトリ</summary>
        protected System.Collections.Hashtable m_csFactoryTbl = new System.Collections.Hashtable();
        /// <summary>全ライブラリのモデル一覧</summary>
        protected HySDataLinkedList m_csCalModelInfoList = new HySDataLinkedList();

        /// <summary>
        /// コンストラクタ（一覧のライブラリを読み込む。無い・入口が無いライブラリはログを出して飛ばす）
        /// </summary>
        public McModelFactorySet()
        {
            McSystemModelFactory csSystemFactory = new McSystemModelFactory();
            // Registered before the list is read, so a loaded library reporting the same factory
            // ID replaces this entry, because Hashtable indexer assignment overwrites. The system
            // factory's own model infos are never added to m_csCalModelInfoList.
            m_csFactoryTbl[csSystemFactory.GetFactoryID()] = csSystemFactory;
            string sList = HySEnvInf.GetHomeDirectory().ToString() + MODEL_LIBRARY_LIST;
            // Without the list file only the system factory is available; the absence is logged,
            // not thrown.
            if (!File.Exists(sList))
            {
                HySLog.LogOut(HySLog.ONLINE, "McModelFactorySet", "Cannot be found " + sList);
                return;
            }
            // Each line is trimmed, and blank lines and lines starting with # are skipped. So "  #
            // x" is a comment, while "a.dll # x" is passed whole to LoadLibrary as a path.
            foreach (string sLine in File.ReadAllLines(sList, Encoding.UTF8))
            {
                string sDll = sLine.Trim();
                if (sDll.Length > 0 && !sDll.StartsWith("#"))
                {
                    LoadLibrary(sDll);
                }
            }
        }
        /// <summary>
        /// ライブラリを読み込み、そのアセンブリの入口からファクトリを作り、モデル一覧を一度だけ取る
        /// </summary>
        protected virtual void LoadLibrary(string sDll)
        {
            // sDll is used as given, so a relative path resolves against the current working
            // directory, not the home directory.
            if (!File.Exists(sDll))
            {
                HySLog.LogOut(HySLog.ONLINE, "McModelFactorySet", "Cannot be found " + sDll);
                return;
            }
            // Assembly.LoadFrom raises on a file that is not a loadable assembly. Nothing here
            // catches that, so the exception leaves the constructor.
            Type csType = Assembly.LoadFrom(sDll).GetType(FACTORY_CREATOR);
            if (csType == null)
            {
                HySLog.LogOut(HySLog.ONLINE, "McModelFactorySet", "Cannot be found " + FACTORY_CREATOR + " in " + sDll);
                return;
            }
            // Activator.CreateInstance needs a public parameterless constructor on the entry
            // class, and the class must implement BELVOLOR_MODEL_FACTORY_CREATOR, or the cast
            // raises InvalidCastException.
            McModelFactory csFactory = ((BELVOLOR_MODEL_FACTORY_CREATOR)Activator.CreateInstance(csType)).CreateFactory();
            m_csFactoryTbl[csFactory.GetFactoryID()] = csFactory;
            // The factory's list is read once, here, and its entries are appended to
            // m_csCalModelInfoList, so entries the factory gains later do not appear in it. Each
            // entry is logged with its library ID, kind and name.
            HySDataLinkedList csList = csFactory.GetCalModelInfoList();
            for (long lIdx = 0; lIdx < csList.GetCount(); lIdx++)
            {
                McModelInfo csInfo = (McModelInfo)csList.GetData(lIdx);
                m_csCalModelInfoList.AddLast(csInfo);
                HySLog.LogOut(HySLog.ONLINE, "McModelFactorySet", "Model " + csInfo.GetLibraryID() + " " + csInfo.GetModelKind() + " " + csInfo.GetModelName());
            }
        }
        /// <summary>ライブラリIDのファクトリ（無ければ null）</summary>
        protected McModelFactory GetFactory(HySID csLibraryID)
        {
            // Hashtable gives null for a missing key, and the as-cast gives null for a value that
            // is not a McModelFactory, so callers need only a null check.
            return m_csFactoryTbl[csLibraryID] as McModelFactory;
        }
        /// <summary>全ライブラリのモデル一覧を取得する</summary>
        public HySDataLinkedList GetCalModelInfoList()
        {
            // Returns the field itself, not a copy, so a caller that changes the list changes it
            // for every later caller.
            return m_csCalModelInfoList;
        }
        /// <summary>グループ要素を生成する（システムモデルファクトリ以外は null）</summary>
        public McElement CreateGroupElement(HySID csLibraryID, HySObjectKind csElementKind, HySID csID)
        {
            // Same as CreateElement; whether a group is built depends on csElementKind alone.
            return CreateElement(csLibraryID, csElementKind, csID);
        }
        /// <summary>要素を生成する（システムモデルファクトリ以外・知らない種別は null）</summary>
        public McElement CreateElement(HySID csLibraryID, HySObjectKind csElementKind, HySID csID)
        {
            // The as-cast makes any registered factory that is not a McSystemModelFactory yield
            // null, even when its library ID is known.
            McSystemModelFactory csFactory = GetFactory(csLibraryID) as McSystemModelFactory;
            return csFactory == null ? null : csFactory.CreateElement(csElementKind, csID);
        }
        /// <summary>伝送データのプロパティを生成する（システムモデルファクトリ以外・知らない種別は null）</summary>
        public McPropertyInfoRoot CreateTranInfoPropertyInfo(HySID csLibraryID, HySObjectKind csTranInfoKind)
        {
            McSystemModelFactory csFactory = GetFactory(csLibraryID) as McSystemModelFactory;
            return csFactory == null ? null : csFactory.CreateTranInfoPropertyInfo(csTranInfoKind);
        }
        /// <summary>伝送データを生成する（システムモデルファクトリ以外・知らない種別は null）</summary>
        public McTranInfo CreateTransData(HySID csLibraryID, HySObjectKind csTranInfoKind, McPropertyInfoRoot csPropertyInfo, HySID csID)
        {
            McSystemModelFactory csFactory = GetFactory(csLibraryID) as McSystemModelFactory;
            return csFactory == null ? null : csFactory.CreateTransData(csTranInfoKind, csPropertyInfo);
        }
        /// <summary>計算モデルを生成する（知らないライブラリ・種別は null）</summary>
        public McCalModel CreateCalModel(HySID csLibraryID, HySObjectKind csModelKind, HySID csID)
        {
            McModelFactory csFactory = GetFactory(csLibraryID);
            // Any registered factory can serve this, and the factory decides on the kind. For
            // example, the system factory returns null for every kind except the database-output
            // model.
            return csFactory == null ? null : csFactory.CreateCalModel(csModelKind);
        }
        /// <summary>計算用データを生成する（知らないライブラリ・種別は null）</summary>
        public McCalInfo CreateCalInfo(HySID csLibraryID, HySObjectKind csModelKind, HySID csID)
        {
            McModelFactory csFactory = GetFactory(csLibraryID);
            return csFactory == null ? null : csFactory.CreateCalInfo(csModelKind);
        }
        /// <summary>モデルのプロパティ情報を生成する（知らないライブラリ・種別は null）</summary>
        public McPropertyInfoRoot CreateModelPropertyInfo(HySID csLibraryID, HySObjectKind csModelKind)
        {
            McModelFactory csFactory = GetFactory(csLibraryID);
            // csLibraryID is passed on as well; the system factory returns null when EqualFactory
            // rejects it.
            return csFactory == null ? null : csFactory.CreateModelProperty(csLibraryID, csModelKind);
        }
        /// <summary>モデルの初期情報を生成する（知らないライブラリ・種別は null）</summary>
        public McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind)
        {
            McModelFactory csFactory = GetFactory(csLibraryID);
            return csFactory == null ? null : csFactory.CreateModelInitialInfo(csLibraryID, csModelKind);
        }
    }
}
