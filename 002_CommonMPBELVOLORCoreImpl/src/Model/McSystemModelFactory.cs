/*
 * Built-in factory that McModelFactorySet registers under
 * McModelLibraryDefine.SYSTEM_MODEL_FACTORY and reaches for element and transfer-data requests. It
 * creates a single calculation model, the calculation-result database output, together with that
 * model's two-entry property, and it has no calc info or initial info. Elements are chosen by
 * element kind. Each of nine transfer-data kinds maps to a property class and a data class through
 * two parallel if-chains, so adding a kind means changing both CreateTranInfoPropertyInfo and
 * CreateTransData.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Controller;
using CommonMP.BELVOLOR.Interface.Controller;

namespace CommonMP.BELVOLOR.CoreImpl.Model
{
    /// <summary>
    /// システムモデルファクトリ（ライブラリID McModelLibraryDefine.SYSTEM_MODEL_FACTORY）：
    /// 要素、伝送データとそのプロパティを生成する
    /// </summary>
    public class McSystemModelFactory : McBasicModelFactoryBase
    {
        /// <summary>ファクトリIDの生成</summary>
        public override HySID CreateFactoryID()
        {
            return McModelLibraryDefine.SYSTEM_MODEL_FACTORY;
        }
        /// <summary>計算モデルを生成する（計算結果データベース出力、他は null）</summary>
        public override McCalModel CreateCalModel(HySObjectKind csModelKind)
        {
            // Only HYM_MODEL_CALRESULT_DBA_OUT yields a model, and each call creates a new
            // McCalResultDBAccessOut.
            return csModelKind == McModelLibraryDefine.HYM_MODEL_CALRESULT_DBA_OUT ? new McCalResultDBAccessOut() : null;
        }
        /// <summary>計算用データを生成する（システムの計算モデルは無い）</summary>
        public override McCalInfo CreateCalInfo(HySObjectKind csModelKind)
        {
            return null;
        }
        /// <summary>
        /// モデルのプロパティ情報を生成する（計算結果データベース出力の登録データ数・間引く数、他は null）
        /// </summary>
        public override McCellModelPropertyIF CreateModelProperty(HySID csLibraryID, HySObjectKind csModelKind)
        {
            // Both checks must pass. A library ID that EqualFactory rejects gives null even for
            // the database-output kind, and any other kind gives null even with this factory's ID.
            if (!EqualFactory(csLibraryID) || csModelKind != McModelLibraryDefine.HYM_MODEL_CALRESULT_DBA_OUT)
            {
                return null;
            }
            McCellModelPropertyInfo csProperty = new McCellModelPropertyInfo(csLibraryID, csModelKind);
            // Each entry is declared as LONG with AddInfoType before SetInfo stores its value, so
            // the property starts at DEFAULT_STOREDATA_SIZE and DEFAULT_THIN_OUT_SIZE.
            csProperty.AddInfoType(McCalResultDBAccessOut.MODEL_DBACCESS_OUT_STOREDATA_SIZE_KEY, McCalResultDBAccessOut.MODEL_DBACCESS_OUT_STOREDATA_SIZE_NAME, McDefine.ValKind.LONG);
            csProperty.SetInfo(McCalResultDBAccessOut.MODEL_DBACCESS_OUT_STOREDATA_SIZE_KEY, McCalResultDBAccessOut.DEFAULT_STOREDATA_SIZE);
            csProperty.AddInfoType(McCalResultDBAccessOut.MODEL_DBACCESS_OUT_THIN_OUT_SIZE_KEY, McCalResultDBAccessOut.MODEL_DBACCESS_OUT_THIN_OUT_SIZE_NAME, McDefine.ValKind.LONG);
            csProperty.SetInfo(McCalResultDBAccessOut.MODEL_DBACCESS_OUT_THIN_OUT_SIZE_KEY, McCalResultDBAccessOut.DEFAULT_THIN_OUT_SIZE);
            return csProperty;
        }
        /// <summary>モデルの初期情報を生成する（システムの計算モデルは無い）</summary>
        public override McPropertyInfoRoot CreateModelInitialInfo(HySID csLibraryID, HySObjectKind csModelKind)
        {
            return null;
        }
        /// <summary>モデル一覧を取得する</summary>
        public override HySDataLinkedList GetCalModelInfoList()
        {
            return m_csCalModelInforList;
        }
        /// <summary>
        /// 要素を生成する（ELEMENT_GROUP はグループ要素、ELEMENT_CALC・ELEMENT_CONVERGENCE は計算要素、他は null）
        /// </summary>
        public virtual McElement CreateElement(HySObjectKind csElementKind, HySID csID)
        {
            // ELEMENT_GROUP gives McGrElement. ELEMENT_CALC and ELEMENT_CONVERGENCE both give
            // McCalElement, and only csID is passed to its constructor, not the kind.
            if (csElementKind == McModelLibraryDefine.ELEMENT_GROUP)
            {
                return new McGrElement(csID);
            }
            if (csElementKind == McModelLibraryDefine.ELEMENT_CALC || csElementKind == McModelLibraryDefine.ELEMENT_CONVERGENCE)
            {
                return new McCalElement(csID);
            }
            return null;
        }
        /// <summary>
        /// 伝送データ種別のプロパティを生成する（メッシュ種別はメッシュ型、知らない種別は null）
        /// </summary>
        public virtual McPropertyInfoRoot CreateTranInfoPropertyInfo(HySObjectKind csTranInfoKind)
        {
            // The four mesh kinds, with or without a time series, share
            // McGeoMeshTranInfoPropertyInfo. The property is tagged with SYSTEM_MODEL_FACTORY as
            // its library ID, whatever ID the caller used.
            if (csTranInfoKind == McTranInfoDefine.D2_GIS_MESH || csTranInfoKind == McTranInfoDefine.D3_GIS_MESH
                || csTranInfoKind == McTranInfoDefine.D2_GIS_MESH_SERIAL || csTranInfoKind == McTranInfoDefine.D3_GIS_MESH_SERIAL)
            {
                return new McGeoMeshTranInfoPropertyInfo(McModelLibraryDefine.SYSTEM_MODEL_FACTORY, csTranInfoKind);
            }
            // D1_GIS falls in this group, so its property is McCellArrayTranInfoPropertyInfo,
            // while CreateTransData builds a McGeoDim1TranInfo for it.
            if (csTranInfoKind == McTranInfoDefine.SINGLE_CELL_SERIAL || csTranInfoKind == McTranInfoDefine.D1_CELL_SERIAL
                || csTranInfoKind == McTranInfoDefine.D2_CELL_SERIAL || csTranInfoKind == McTranInfoDefine.D3_CELL_SERIAL
                || csTranInfoKind == McTranInfoDefine.D1_GIS)
            {
                return new McCellArrayTranInfoPropertyInfo(McModelLibraryDefine.SYSTEM_MODEL_FACTORY, csTranInfoKind);
            }
            return null;
        }
        /// <summary>
        /// 伝送データ種別の伝送データを生成する（知らない種別は null）
        /// </summary>
        public virtual McTranInfo CreateTransData(HySObjectKind csTranInfoKind, McPropertyInfoRoot csPropertyInfo)
        {
            // csPropertyInfo goes to the constructor as received, and its kind is not compared
            // with csTranInfoKind, so pairing them is up to the caller. For example, a
            // D2_CELL_SERIAL property passed with D2_CELL_SERIAL gives
            // McTimeSeriesD2CellArrayTranInfo.
            if (csTranInfoKind == McTranInfoDefine.SINGLE_CELL_SERIAL)
            {
                return new McTimeSeriesSingleCellTranInfo(csPropertyInfo);
            }
            if (csTranInfoKind == McTranInfoDefine.D1_CELL_SERIAL)
            {
                return new McTimeSeriesD1CellArrayTranInfo(csPropertyInfo);
            }
            if (csTranInfoKind == McTranInfoDefine.D2_CELL_SERIAL)
            {
                return new McTimeSeriesD2CellArrayTranInfo(csPropertyInfo);
            }
            if (csTranInfoKind == McTranInfoDefine.D3_CELL_SERIAL)
            {
                return new McTimeSeriesD3CellArrayTranInfo(csPropertyInfo);
            }
            if (csTranInfoKind == McTranInfoDefine.D1_GIS)
            {
                return new McGeoDim1TranInfo(csPropertyInfo);
            }
            // Mesh kinds without _SERIAL give the plain geo mesh classes; the _SERIAL kinds
            // further down give the time-series mesh classes.
            if (csTranInfoKind == McTranInfoDefine.D2_GIS_MESH)
            {
                return new McGeoDim2MeshTranInfo(csPropertyInfo);
            }
            if (csTranInfoKind == McTranInfoDefine.D3_GIS_MESH)
            {
                return new McGeoDim3MeshTranInfo(csPropertyInfo);
            }
            if (csTranInfoKind == McTranInfoDefine.D2_GIS_MESH_SERIAL)
            {
                return new McTimeSeriesGeoD2MeshTranInfo(csPropertyInfo);
            }
            if (csTranInfoKind == McTranInfoDefine.D3_GIS_MESH_SERIAL)
            {
                return new McTimeSeriesGeoD3MeshTranInfo(csPropertyInfo);
            }
            // Any kind outside the nine above ends here, just as CreateTranInfoPropertyInfo
            // returns null for it.
            return null;
        }
    }
}
