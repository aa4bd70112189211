/*
 * Writes river cross-section data to a comma-separated text file. Write sorts the sections by
 * distance-post distance, CreateFileHeader adds six header rows, and CreateDataRowList adds one
 * block per section; WriteCsvFile then hands every row to HySFile. The header holds a name row, an
 * attribute row and a unit row for the three section-info columns, then the same three rows for
 * the four shape columns. Each block is a [start] row, one info row, one row per shape point and
 * an [end] row. Rows stay string arrays until they are joined with commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    /// <summary>
    /// An instance holds only the output path, so one object can write to the same file more than
    /// once.
    /// </summary>
    public class HySGeoRiverCrossSectionDataFile
    {

        /// <summary>
        /// These attribute names fill the second row of each header group, one per column.
        /// </summary>
        public static readonly string ATTRIBUTE_INT = "int";
        public static readonly string ATTRIBUTE_DOUBLE = "double";
        public static readonly string ATTRIBUTE_CHAR = "char";

        /// <summary>
        /// Units fill the third row of each header group.
        /// </summary>
        public static readonly string UNIT_METER = "m";
        public static readonly string UNIT_TPM = "T.P.m";
        public static readonly string UNIT_ND = "nd";

        /// <summary>
        /// Markers written as single-cell rows around each section's block.
        /// </summary>
        public static readonly string DATA_HEADER = "[start]";
        public static readonly string DATA_FOOTER = "[end]";

        /// <summary>
        /// Column names making up the first row of each header group; the panel and roughness
        /// columns get no data values in CreateDataRowList.
        /// </summary>
        public static readonly string ELEMENT_RIVER_NAME = "河川名";
        public static readonly string ELEMENT_TOPO_ID = "topoID";
        public static readonly string ELEMENT_CROSSSECTION_ID = "断面ID";
        public static readonly string ELEMENT_X_VALUE = "x座標";
        public static readonly string ELEMENT_Z_VALUE = "z座標";
        public static readonly string ELEMENT_PANEL = "パネル";
        public static readonly string ELEMENT_ROUGHNESS_COEFFIEINCT = "粗度係数";

        /// <summary>
        /// Passed to HySLog as the class part of each log entry.
        /// </summary>
        private static readonly string CLASS_NAME = "HySGeoRiverCrossSectionDataFile";

        /// <summary>
        /// 出力ファイルパス
        /// </summary>
        private HySString m_csFilePath;


        //========================================================================
        /// <summary>
        /// 河道横断面データファイル出力クラスの初期化
        /// </summary>
        /// <param name="csFilePath">
        /// <para>[in] 出力ファイルパス</para>
        /// </param>
        //========================================================================
        public HySGeoRiverCrossSectionDataFile( HySString csFilePath )
        {
            // The path is only stored; it is not checked until WriteCsvFile opens the file.
            m_csFilePath = csFilePath ;
        }

        public bool Write(HySGeoRiverCrossSectionData[] csData)
        {
            //------------------------------------------------------------
            // 河道横断面データの並び替え（並び替え基準 : 距離標）
            //------------------------------------------------------------
            IComparer<HySGeoRiverCrossSectionData> data_comparer = new HySRiverCrossSectionDistanceComparer();
            // Array.Sort reorders the caller's array in place and is not stable, so sections with
            // equal distances may come out in any order; a null array throws.
            Array.Sort(csData, data_comparer);

            // All rows are gathered in memory before anything is written, so an exception while
            // building them leaves no file.
            List<string[]> csRowList = new List<string[]>();

            //ヘッダ出力
            csRowList.AddRange(CreateFileHeader());

            //データ出力
            foreach (HySGeoRiverCrossSectionData csCrossSectionData in csData)
            {
                // Each section adds four rows plus one per shape point; for example a section with
                // 3 points adds 7 rows.
                csRowList.AddRange(CreateDataRowList(csCrossSectionData));
            }

            //------------------------------------------------------------
            // テキストファイル出力
            //------------------------------------------------------------
            if (!WriteCsvFile(csRowList)) { return false; }

            // Returns false only when the file cannot be opened or a line cannot be written.
            return true;
        }

        //========================================================================
        /// <summary>
        /// テキストファイルの出力
        /// </summary>
        /// <param name="csRowList">
        /// <para>[in] 横断面データのリスト</para>
        /// </param>
        //========================================================================
        private bool WriteCsvFile(List<string[]> csRowList)
        {
            // A new HySFile is made for each write, so no stream stays open between calls.
            HySFile csFile = new HySFile(m_csFilePath);


            // CREATE replaces an existing file, and MK_DIR creates the parent directory when the
            // path has one; any nonzero result counts as failure.
            if (csFile.Open(HySFile.OPEN_MODE.CREATE, HySFile.READ_WRITE_MODE.READ_WRITE, HySFile.DIRECTORY_MODE.MK_DIR) != 0)
            {
                HySLog.LogOut(HySLog.ONLINE, CLASS_NAME, "WriteCsvFile", string.Format("ファイルのオープンに失敗しました。(FilePath = [{0}])", m_csFilePath.ToString()));
                return false;
            }

            string csText;

            foreach (string[] csRow in csRowList)
            {
                // Values are joined exactly as they are, without quoting; for example {"1.000",
                // "2.500", "", ""} becomes 1.000,2.500,,.
                csText = string.Join(",", csRow);

                if (csFile.WriteText(csText) != 0)
                {
                    HySLog.LogOut(HySLog.ONLINE, CLASS_NAME, "WriteCsvFile", string.Format("行テキスト出力に失敗しました。(text = [{0}])", csText));

                    // On a failed line the file is closed before Delete, so this handle does not
                    // block removing the partly written file.
                    csFile.Close();
                    csFile.Delete();

                    return false;
                }
            }

            // Every line was already flushed by WriteText; Close releases the writer and the file
            // handle.
            csFile.Close();

            return true;
        }

        private List<string[]> CreateFileHeader()
        {
            //--------------------------------------------
            // 座標出力情報ヘッダ作成
            //--------------------------------------------
            HySGeoRiverCrossSectionDataFileHeaderElement[] csOutputInfoHeaderElements = new HySGeoRiverCrossSectionDataFileHeaderElement[]
                                                                                            {
                                                                                                new HySGeoRiverCrossSectionDataFileHeaderElement(ELEMENT_RIVER_NAME, ATTRIBUTE_CHAR, UNIT_ND),
                                                                                                new HySGeoRiverCrossSectionDataFileHeaderElement(ELEMENT_TOPO_ID, ATTRIBUTE_CHAR, UNIT_ND),
                                                                                                new HySGeoRiverCrossSectionDataFileHeaderElement(ELEMENT_CROSSSECTION_ID, ATTRIBUTE_CHAR, UNIT_ND)
                                                                                            };

            // The first three header rows describe the river name, topoID and section ID columns
            // of each info row.
            List<string[]> csRowList = ConvHeaderElementListToRowList(csOutputInfoHeaderElements);


            //--------------------------------------------
            // 横断面個別ヘッダ作成
            //--------------------------------------------
            HySGeoRiverCrossSectionDataFileHeaderElement[] csShapeDetailHeaderElements = new HySGeoRiverCrossSectionDataFileHeaderElement[]
                                                                                            {
                                                                                                new HySGeoRiverCrossSectionDataFileHeaderElement(ELEMENT_X_VALUE, ATTRIBUTE_DOUBLE, UNIT_METER),
                                                                                                new HySGeoRiverCrossSectionDataFileHeaderElement(ELEMENT_Z_VALUE, ATTRIBUTE_DOUBLE, UNIT_TPM),
                                                                                                new HySGeoRiverCrossSectionDataFileHeaderElement(ELEMENT_PANEL, ATTRIBUTE_INT, UNIT_ND),
                                                                                                new HySGeoRiverCrossSectionDataFileHeaderElement(ELEMENT_ROUGHNESS_COEFFIEINCT, ATTRIBUTE_DOUBLE, UNIT_ND)
                                                                                            };

            // The next three rows describe the x, z, panel and roughness columns, so the header
            // has six rows: three are three cells wide and three are four cells wide.
            csRowList.AddRange(ConvHeaderElementListToRowList(csShapeDetailHeaderElements));

            return csRowList;
        }

        /// <summary>
        /// Transposes the elements into three rows, one each for names, attributes and units; for
        /// example two elements give rows [name1,name2], [attr1,attr2] and [unit1,unit2].
        /// </summary>
        private List<string[]> ConvHeaderElementListToRowList(HySGeoRiverCrossSectionDataFileHeaderElement[] csElementList)
        {
            List<string[]> csRowList = new List<string[]>();

            List<string> csNameList = new List<string>();
            List<string> csAttributeList = new List<string>();
            List<string> csUnitList = new List<string>();


            foreach (HySGeoRiverCrossSectionDataFileHeaderElement csInfoHeaderElement in csElementList)
            {
                csNameList.Add(csInfoHeaderElement.GetName());
                csAttributeList.Add(csInfoHeaderElement.GetAttribute());
                csUnitList.Add(csInfoHeaderElement.GetUnit());
            }

            csRowList.Add(csNameList.ToArray());
            csRowList.Add(csAttributeList.ToArray());
            csRowList.Add(csUnitList.ToArray());

            return csRowList;
        }

        /// <summary>
        /// Builds one section block; the shape rows have four cells to line up with the four shape
        /// header columns.
        /// </summary>
        private List<string[]> CreateDataRowList(HySGeoRiverCrossSectionData csData)
        {
            List<string[]> csRowList = new List<string[]>();

            csRowList.Add(new string[] { DATA_HEADER });

            csRowList.Add(CreateDataHeaderInfoRow(csData));

            //------------------------------------------------------------
            // 河道横断面形状の取得
            //------------------------------------------------------------
            HySGeoRiverCrossSectionShape csShape = csData.GetSectionShape();


            HySDataLinkedList csShapePoints = csShape.GetShapePoints();


            // The cursor belongs to the list and is shared, so it is reset before the walk; the
            // loop then runs GetCount times, advancing once per point.
            csShapePoints.SetCursorFirst();

            for (int i = 0; i < csShapePoints.GetCount(); i++)
            {
                HySGeoRiverCrossSectionShapePoint csShapePoint = (HySGeoRiverCrossSectionShapePoint)csShapePoints.GetCursorData();

                // x and h are written with three decimals, so 1.5 becomes 1.500; the panel and
                // roughness cells stay empty.
                csRowList.Add(new string[] { csShapePoint.GetXValue().ToString("0.000"), 
                                             csShapePoint.GetHValue().ToString("0.000"), 
                                             string.Empty, 
                                             string.Empty });
                csShapePoints.MoveCursorNext();
            }

            csRowList.Add(new string[] { DATA_FOOTER });

            return csRowList;
        }

        /// <summary>
        /// Fills the three info columns: the river name, an empty topoID cell, and the distance
        /// post text under the section ID column; a null value becomes an empty cell.
        /// </summary>
        private string[] CreateDataHeaderInfoRow(HySGeoRiverCrossSectionData csData)
        {
            //河川名
            string csRiverName = string.Empty;

            // object.Equals(null, x) is true only when x is null, so ToString is called only on an
            // existing value.
            if (!object.Equals(null, csData.GetRiverName()))
            {
                csRiverName = csData.GetRiverName().ToString();
            }

            //断面ID
            string csTopoID = string.Empty;

            if (!object.Equals(null, csData.GetDistancePost()))
            {
                csTopoID = csData.GetDistancePost().ToString();
            }

            return new string[] { csRiverName, string.Empty, csTopoID };
        }


        /// <summary>
        /// 河道横断面データファイルヘッダ情報を表す内部クラス
        /// </summary>
        public class HySGeoRiverCrossSectionDataFileHeaderElement
        {
            /// <summary>
            /// 項目名
            /// </summary>
            private string m_csName;

            /// <summary>
            /// 属性
            /// </summary>
            private string m_csAttribute;

            /// <summary>
            /// 単位
            /// </summary>
            private string m_csUnit;


            //================================================================
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="csName">
            /// <para>[in] 項目名</para>
            /// </param> 
            /// <param name="csAttribute">
            /// <para>[in] 属性</para>
            /// </param> 
            /// <param name="csUnit">
            /// <para>[in] 単位</para>
            /// </param> 
            //================================================================
            public HySGeoRiverCrossSectionDataFileHeaderElement(string csName, string csAttribute, string csUnit)
            {
                // Stores the three header texts as given; CreateFileHeader builds one element per
                // column.
                m_csName = csName;
                m_csAttribute = csAttribute;
                m_csUnit = csUnit;
            }

            //================================================================
            /// <summary>
            /// 項目名を取得する。
            /// </summary>
            //================================================================
            public string GetName()
            {
                return m_csName;
            }

            //================================================================
            /// <summary>
            /// 項目名を設定する。
            /// </summary>
            /// <param name="csName">
            /// <para>[in] 項目名</para>
            /// </param> 
            //================================================================
            public void SetName(string csName)
            {
                m_csName = csName;
            }

            //================================================================
            /// <summary>
            /// 属性を取得する。
            /// </summary>
            //================================================================
            public string GetAttribute()
            {
                return m_csAttribute;
            }

            //================================================================
            /// <summary>
            /// 属性を設定する。
            /// </summary>
            /// <param name="csAttribute">
            /// <para>[in] 属性</para>
            /// </param> 
            //================================================================
            public void SetAttribute(string csAttribute)
            {
                m_csAttribute = csAttribute;
            }

            //================================================================
            /// <summary>
            /// 単位を取得する。
            /// </summary>
            //================================================================
            public string GetUnit()
            {
                return m_csUnit;
            }

            //================================================================
            /// <summary>
            /// 単位を設定する。
            /// </summary>
            /// <param name="csUnit">
            /// <para>[in] 単位</para>
            /// </param> 
            //================================================================
            public void SetUnit(string csUnit)
            {
                m_csUnit = csUnit;
            }

        }

        
    }

}
