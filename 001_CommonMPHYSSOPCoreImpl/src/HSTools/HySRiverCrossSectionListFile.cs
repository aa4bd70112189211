/*
 * Writes a list of river cross sections to an XML file through one HySXmlWriter made in the
 * constructor. Write turns the stock data list into a typed list, sorts it by distance-post
 * distance, and builds the tree. The tree has a root element, then one section element per cross
 * section, carrying its ID, codes, distance post and x range as attributes, with one distancePost
 * child. That child holds the distance and, when present, left and right bank elements, each
 * wrapping a coordinates element with latitude and longitude. Save is called only after the whole
 * tree is built.
 */
using System;
using System.Collections.Generic;

using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSGIS;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    //##################################################################################################
    /// <summary>
    /// 河道横断面データ一覧ファイル（XML形式ファイル）への出力を行うクラス
    /// </summary>
    //##################################################################################################
    public class HySRiverCrossSectionListFile
    {

	    //================================================================
	    /// <summary>
	    /// コンストラクタ
	    /// </summary>
        /// <param name="csFilePath">
        /// <para>[in] 出力ファイルパス</para>
        /// </param> 
	    //================================================================
        public HySRiverCrossSectionListFile(string csFilePath)
        {
            // Only the target path is given here; nothing reaches the file until Write calls Save.
            m_csXMLWriter = new HySXmlWriter(csFilePath);
        }

	    //================================================================
	    /// <summary>
	    /// 河道横断面データ一覧出力処理
	    /// </summary>
        /// <param name="csDataList">
        /// <para>[in] 出力横断面データリスト</para>
        /// </param> 
	    //================================================================
        public bool Write(HySStockDataList csDataList)
        {
            //------------------------------------------------------------
            // 河道横断面データ一覧出力タグの作成
            //------------------------------------------------------------
            List<HySGeoRiverCrossSectionData> csCrossSectionDataList = SortList(csDataList);

            // The tree is built completely before Save, so an exception while building it throws
            // before anything is written.
            CreateCrossSectionListNode(csCrossSectionDataList);

            //--------------------------------------------------------
            // 書き込み
            //--------------------------------------------------------
            bool bSaveFlg = m_csXMLWriter.Save();

            // A failed save is logged and reported as false; exceptions from building the tree are
            // not caught here.
            if (!bSaveFlg)
            {
                HySLog.LogOut(HySLog.ONLINE, "HySRiverCrossSectionListFile::Write()", "河道横断面データ一覧ファイルの出力に失敗しました。");
            }

            return bSaveFlg;
        }


	    //================================================================
	    /// <summary>
	    /// 河道横断面一覧データNode作成処理
	    /// </summary>
        /// <param name="csDataList">
        /// <para>[in] 横断面データのリスト</para>
        /// </param> 
	    //================================================================
        private void CreateCrossSectionListNode(List<HySGeoRiverCrossSectionData> csDataList)
        {
            //河道横断面一覧ルートノードの作成
            HySXmlNode csSecListNode = m_csXMLWriter.CreateRoot(HySGISDefine.xml_CROSS_SEC_SECTIONS);

            // Sections are appended in sorted order, so the file lists them by ascending distance.
            for (int i = 0; i < csDataList.Count; i++)
            {
                // Each entry gets a newly built element, so an entry that appears twice in the
                // list is written twice.
                HySGeoRiverCrossSectionData csCrossSectionData = csDataList[i];

                //河道横断面ノードの作成
                HySXmlNode csCrossSectionNode = CreateCrossSectionNode(csCrossSectionData);

                //河道横断面ノードの追加
                csSecListNode.AppendChild(csCrossSectionNode);
            }
        }


	    //================================================================
	    /// <summary>
	    /// 河道横断面Node作成処理
	    /// </summary>
        /// <param name="csData">
        /// <para>[in] 横断面データ</para>
        /// </param>
	    //================================================================
        private HySXmlNode CreateCrossSectionNode(HySGeoRiverCrossSectionData csData)
        {
            //--------------------------------------------------------
            // 河道横断面(<section>)
            //--------------------------------------------------------
            HySXmlNode csCrossSectionNode = HySXmlNode.CreateElement(HySGISDefine.xml_CROSS_SEC_SECTION, m_csXMLWriter);

            //--------------------------------------------------------
            // 属性(<section>)
            //--------------------------------------------------------
            //断面ID
            csCrossSectionNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_ID, csData.GetID().ToString());

            //水系固有番号
            csCrossSectionNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_RIVERCODE, csData.GetRiverCode().ToString());
            
            //補助河川番号
            csCrossSectionNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_AUX_RIVER_FLAG, csData.GetAuxRiverCode().ToString());
            
            //距離標（属性値）
            csCrossSectionNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_DISTANCE_POST_ATT, csData.GetDistancePost().ToString());

            //最小座標値
            csCrossSectionNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_MIN, csData.GetMinXCoordinate().ToString());

            //最大座標値
            csCrossSectionNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_MAX, csData.GetMaxXCoordinate().ToString());

            //--------------------------------------------------------
            // 距離標(<distancePost>)
            //--------------------------------------------------------
            HySXmlNode csDistancePostNode = CreateDistancePost(csData.GetGeoRiverDistancePost());
           
            
            // The distancePost element is the section's only child element; all other section data
            // are attributes.
            csCrossSectionNode.AppendChild(csDistancePostNode);


            // The section's distance-post attribute comes from GetDistancePost, while the child
            // element takes its distance from GetGeoRiverDistancePost.
            return csCrossSectionNode;
        }


	    //================================================================
	    /// <summary>
	    /// 距離標Node作成処理
	    /// </summary>
	    /// <param name="csData">
        /// <para>[in] 平面位置・距離標データ</para>
        /// </param>
	    //================================================================
        private HySXmlNode CreateDistancePost(HySGeoRiverDistancePost csData)
        {
            //--------------------------------------------------------
            // 距離標(<distancePost>)
            //--------------------------------------------------------
            HySXmlNode csDistancePostNode = HySXmlNode.CreateElement(HySGISDefine.xml_CROSS_SEC_DISTANCE_POST_ELE, m_csXMLWriter);
            
            //--------------------------------------------------------
            // 属性(<distancePost>)
            //--------------------------------------------------------
            //距離標要素値
            csDistancePostNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_DISTANCE, csData.GetDistance().ToString());
            
            //--------------------------------------------------------
            // 河道左岸距離標(<leftDistancePost>)
            //--------------------------------------------------------
            if (csData.GetLeftGeoPoint() != null) 
            {
                // A bank element is written only when its point exists, so a section has a left, a
                // right, both or neither; left always comes before right.
                HySXmlNode csLeftDistancePostNode = CreateLeftDistancePostNode(csData.GetLeftGeoPoint());
                
                csDistancePostNode.AppendChild(csLeftDistancePostNode); 
            }

            //--------------------------------------------------------
            // 右岸距離標(<rightDistancePost>)
            //--------------------------------------------------------
            if (csData.GetRightGeoPoint() != null) 
            {
                HySXmlNode csRightDistancePostNode = CreateRightDistancePostNode (csData.GetRightGeoPoint());

                csDistancePostNode.AppendChild(csRightDistancePostNode);
            }


            // Returned without being attached; CreateCrossSectionNode appends it.
            return csDistancePostNode;
        }


	    //================================================================
	    /// <summary>
	    /// 河道左岸距離標Node作成処理
	    /// </summary>
        /// <param name="csPoint">
        /// <para>[in] 座標データ</para>
        /// </param>
	    //================================================================
        private HySXmlNode CreateLeftDistancePostNode(HySGeoPoint csPoint)
        {
            //--------------------------------------------------------
            // 河道左岸距離標(<leftDistancePost>)
            //--------------------------------------------------------
            HySXmlNode csLeftDistancePostNode = HySXmlNode.CreateElement(HySGISDefine.xml_CROSS_SEC_LEFT_DISTANCE_POST, m_csXMLWriter);

            //--------------------------------------------------------
            // 平面座標タグ(<coordinates>)
            //--------------------------------------------------------
            HySXmlNode csCoodinatesNode = CreateGeoCoodinatesNode(csPoint);

            // Left and right bank elements differ only in the element name; both wrap the same
            // kind of coordinates element.
            csLeftDistancePostNode.AppendChild(csCoodinatesNode);


            return csLeftDistancePostNode;
        }


	    //================================================================
	    /// <summary>
	    /// 河道右岸距離標Node作成処理
	    /// </summary>
        /// <param name="csPoint">
        /// <para>[in] 座標データ</para>
        /// </param>
	    //================================================================
        private HySXmlNode CreateRightDistancePostNode(HySGeoPoint csPoint)
        {
            //--------------------------------------------------------
            // 河道右岸距離標(<rightDistancePost>)
            //--------------------------------------------------------
            HySXmlNode csRightDistancePostNode = HySXmlNode.CreateElement(HySGISDefine.xml_CROSS_SEC_RIGHT_DISTANCE_POST, m_csXMLWriter);

            //--------------------------------------------------------
            // 平面座標タグ(<coordinates>)
            //--------------------------------------------------------
            HySXmlNode csCoodinatesNode = CreateGeoCoodinatesNode(csPoint);

            csRightDistancePostNode.AppendChild(csCoodinatesNode);


            return csRightDistancePostNode;
        }


	    //================================================================
	    /// <summary>
	    /// 平面座標Node作成処理
	    /// </summary>
        /// <param name="csPoint">
        /// <para>[in] 座標データ</para>
        /// </param>
	    //================================================================
        private HySXmlNode CreateGeoCoodinatesNode(HySGeoPoint csPoint)
        {
            //--------------------------------------------------------
            // 平面座標(<coordinates>)
            //--------------------------------------------------------
            HySXmlNode csCoodinatesNode = HySXmlNode.CreateElement(HySGISDefine.xml_CROSS_SEC_COORDINATES, m_csXMLWriter);

            //--------------------------------------------------------
            // 属性(<coordinates>)
            //--------------------------------------------------------
            //緯度
            csCoodinatesNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_LATITUDE, csPoint.m_dLatitude.ToString());
            
            //経度
            csCoodinatesNode.SetAttribute(HySGISDefine.xml_CROSS_SEC_LONGITUDE, csPoint.m_dLongitude.ToString());


            // Latitude and longitude are written with default ToString formatting, not a fixed
            // number of decimals.
            return csCoodinatesNode;
        }

        /// <summary>
        /// Returns a new sorted list. List.Sort is not stable, so sections with equal distances may
        /// come out in any order.
        /// </summary>
        private List<HySGeoRiverCrossSectionData> SortList(HySStockDataList csDataList)
        {
            //------------------------------------------------------------
            // 河道横断面データの並び替え（並び替え基準 : 距離標）
            //------------------------------------------------------------
            List<HySGeoRiverCrossSectionData> csCrossSectionDataList = ConvToList(csDataList);

            IComparer<HySGeoRiverCrossSectionData> data_comparer = new HySRiverCrossSectionDistanceComparer();
            // The CSV writer uses the same comparer, so both files order sections the same way.
            csCrossSectionDataList.Sort(data_comparer);

            return csCrossSectionDataList;
        }

        /// <summary>
        /// Copies each stock entry's payload into a new list in cursor order; an empty stock list
        /// gives a root element with no sections.
        /// </summary>
        private List<HySGeoRiverCrossSectionData> ConvToList(HySStockDataList csDataList)
        {
            List<HySGeoRiverCrossSectionData> csCrossSectionDataList = new List<HySGeoRiverCrossSectionData>();

            // The cursor is part of the list's own state, so it is reset first and advanced once
            // per entry, GetCount times.
            csDataList.SetCursorFirst();

            for (int i = 0; i < csDataList.GetCount(); i++)
            {
                HySStockData csStockData = (HySStockData)csDataList.GetCursorData();
                // Every payload must be a HySGeoRiverCrossSectionData; any other type throws
                // InvalidCastException.
                HySGeoRiverCrossSectionData csCrossSectionData = (HySGeoRiverCrossSectionData)csStockData.GetData();
                
                csCrossSectionDataList.Add(csCrossSectionData);

                csDataList.MoveCursorNext();
            }

            return csCrossSectionDataList;
        }



        /// <summary>
        /// XMLファイルの書き込みクラス
        /// </summary>
        private HySXmlWriter m_csXMLWriter;
    }

}
