/*
 * Converts a stock data set into graph objects for a requested display form. CellDataConversion
 * looks up the pair of display form and data kind in a static table, whose third column picks the
 * container: line time series, hydro/hyeto data, riverbed serial data or HQ data. Time-series cell
 * arrays are walked with a cursor, and every cell value is copied into the chosen containers. When
 * no table row matches and the data kind is external, ReadExternalCSVFile and ReadExternalCSV
 * instead turn each CSV value column into a time series, which is then regrouped for the display
 * form. The cell count, element count and cell characteristic stay in fields between calls.
 */
using System;

using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.CoreImpl.HSBusiProc;

namespace CommonMP.HYSSOP.CoreImpl.HSBusiProc
{
	/// <summary>
	/// データセット（1次元セルアレイ）のグラフ化処理を担当するクラス
	/// </summary>
	[Serializable]
	public class HySDispCell1DataDevelopment : HySDataRoot, HySVersionManagement
	{
		/// <summary>
		/// セル数
		/// </summary>
		protected long m_lDim1;

		/// <summary>
		/// 要素数
		/// </summary>
		protected long m_lCellDataNum;

		/// <summary>
		/// セルの要素データの特徴
		/// </summary>
		protected HySDataCharacteristicInCell m_csCellDataKind;

		/// <summary>
		/// Each row is (display form, stock data kind, container kind), and CellDataConversion acts
		/// on the first row whose first two entries equal the request. A form and kind pair missing
		/// from this table makes the cell array path skip the data entirely.
		/// </summary>
		private static readonly HySKind[ , ] m_csDataKind = new HySKind [ , ]
            {
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.ANY_VALUE, HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.QUANTITY_OF_WATER_FLOW, HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.WATER_LEVEL,			 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.WATER_VOLUME,			 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.SCALOR_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.VECTOR_L_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.VECTOR_W_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.VECTOR_D_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.SCALOR_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.VECTOR_L_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.VECTOR_W_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.VECTOR_D_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_LINE_GRAPH.ToString()), HySDataKindDefine.SCALOR_RAIN_FALL,		 HySDispDefine.STOCKDATA_KIND_LINE},

            {new HySObjectKind(HySDefine.DISP_FORM_HYDRO_HYETO_GRAPH.ToString()), HySDataKindDefine.QUANTITY_OF_WATER_FLOW,	HySDispDefine.STOCKDATA_KIND_HYDROHYETO},

            {new HySObjectKind(HySDefine.DISP_FORM_HYDRO_HYETO_GRAPH.ToString()), HySDataKindDefine.SCALOR_RAIN_FALL,		HySDispDefine.STOCKDATA_KIND_HYDROHYETO},

            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.ANY_VALUE,				 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.QUANTITY_OF_WATER_FLOW,	 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.WATER_LEVEL,				 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.WATER_VOLUME,				 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.SCALOR_VELOCITY,			 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.VECTOR_L_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.VECTOR_W_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.VECTOR_D_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.SCALOR_PRESSURE,			 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.VECTOR_L_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.VECTOR_W_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.VECTOR_D_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},
            {new HySObjectKind(HySDefine.DISP_FORM_RIVERBED_SHAPE.ToString()), HySDataKindDefine.SCALOR_RAIN_FALL,
				 HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE},

            {new HySObjectKind(HySDefine.DISP_FORM_HQ_GRAPH.ToString()), new HySObjectKind(""),											HySDispDefine.STOCKDATA_KIND_HQ},
            
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.ANY_VALUE,			 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.QUANTITY_OF_WATER_FLOW,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.WATER_LEVEL,	 	 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.WATER_VOLUME,	 	 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.SCALOR_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.VECTOR_L_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.VECTOR_W_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.VECTOR_D_VELOCITY,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.SCALOR_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.VECTOR_L_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.VECTOR_W_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.VECTOR_D_PRESSURE,		 HySDispDefine.STOCKDATA_KIND_LINE},
            {new HySObjectKind(HySDefine.DISP_FORM_EXCEL.ToString()), HySDataKindDefine.SCALOR_RAIN_FALL,		 HySDispDefine.STOCKDATA_KIND_LINE},

            };

		/// <summary>
		/// Version held by this instance; PostDeserialize compares it with GetNowVersion after
		/// deserialization.
		/// </summary>
		private string			m_sDecodedVersion;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HySDispCell1DataDevelopment()
		{
			// A new instance starts with the current version, so PostDeserialize finds no mismatch
			// for objects that were never serialized.
			SetNowVersion();
		}


		/// <summary>
		/// データを形式に合わせて変換する
		/// </summary>
		/// <param name="csKind">出力形式</param>
		/// <param name="csStockData">データ</param>
		/// <param name="csCellNum">表示するセル番号</param>
		/// <returns>変換したデータのリスト</returns>
		public virtual HySDataLinkedList CellDataConversion(HySKind csKind, HySStockData csStockData, HySLong csCellNum)
		{
			long	lWk1, lWk2, lWk3, lWk4, lWk5, lWk6;
			double	dWk1, dWk2;
			bool	bKindCheck = false;
			HySTime csTime = null;
			HySID csHydroLineID, csRefID;
			HySDataRoot[] csaData = null;
			HySGraphLineTimeSeries	csLineGraph;
			HySHydroHyetoData		csHydroHyeto;
			HySGraphLineLaneKilo	csLineLaneKiloGraph;
			HySHQData				csHQData;
			HySGraphHQ				csHQGraph;
			HySDataLinkedList csDataList = new HySDataLinkedList();

			// Fallback identifier for the hydro/hyeto and HQ graphs, taken from the hash of the
			// current time text plus its millisecond.
			csHydroLineID = new HySID((DateTime.Now.ToString() + DateTime.Now.Millisecond.ToString()).GetHashCode().ToString());
			csRefID = null;
			csaData = null;
			csLineGraph = null;
			csHydroHyeto = null;
			csLineLaneKiloGraph = null;
			csHQData = null;
			csHQGraph = null;

			// Table scan; the break statements below leave after the first matching row, so at
			// most one conversion runs per call.
			for(lWk1 = 0; lWk1 < m_csDataKind.GetLength(0);	lWk1++)
			{
				// An exception while converting drops the partly built containers, and the scan
				// then goes on with the next table row.
				try 
				{
					// 出力形式とデータ種別が一致する場合に変換を行う
					if(csKind.Equals(m_csDataKind[lWk1, 0]) && csStockData.GetDataKind().Equals(m_csDataKind[lWk1, 1]))
					{
						// Marks a table match, which turns off the external CSV path below even
						// when nothing ends up in the list.
						bKindCheck = true;
						HySDataRoot csWkData = csStockData.GetData();

						if(csWkData is HySTimeSeriesCellArray)
						{
							if(csWkData is HySTimeSeriesD1CellArrayData)
							{
								// Only D1 arrays update the cell count; for other cell arrays
								// m_lDim1 keeps the value from an earlier call, zero on a fresh
								// instance, and zero skips the conversion.
								m_lDim1 = ((HySTimeSeriesD1CellArrayData)csWkData).GetDimension1();
							}

							if(m_lDim1 > 0)
							{
								m_lCellDataNum = ((HySTimeSeriesCellArray)csWkData).GetDataDimentionInCell();
								m_csCellDataKind = ((HySTimeSeriesCellArray)csWkData).GetCellDataCharacteristic();

								// データの入れ物を作る
								if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_LINE))
								{
									// One line series per cell and element pair, so 3 cells with 2
									// elements each give 6 series.
									csaData = new HySDataRoot[m_lDim1 * m_lCellDataNum];
									for(long lIndex = 0; lIndex < csaData.GetLength(0);lIndex++)
									{
										csaData[lIndex] = new HySGraphLineTimeSeries(csStockData.GetDataKind());
									}
								}
								else if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_HYDROHYETO))
								{
									// This ID both creates each element's graph here and fetches
									// it again in the fill loop, so both steps must use the same
									// value.
									csRefID = csStockData.GetID() != null ? csStockData.GetID() : csHydroLineID;
									// One hydro/hyeto object per element rather than per cell,
									// because only one chosen cell is filled later.
									csaData = new HySDataRoot[m_lCellDataNum];
									for(long lIndex1 = 0; lIndex1 < csaData.GetLength(0); lIndex1++)
									{
										csaData[lIndex1] = new HySHydroHyetoData();
										((HySHydroHyetoData)csaData[lIndex1]).SetGeoPosID(csStockData.GetPointID());

										// Keeps the last graph created; the fill loop uses it only
										// as a non-null check before refetching each graph by ID.
										csLineGraph = ((HySGraphLineTimeSeries)(((HySHydroHyetoData)csaData[lIndex1]).CreateTimeSeriesGraph(csRefID, csStockData.GetDataKind())));
									}
								}
								else if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE))
								{
									// A single riverbed object with altitude positions 1 to
									// m_lDim1 set to zero, one per cell; each time step later adds
									// its own kilo graph to it.
									csaData = new HySDataRoot[1];
									csaData[0] = new HySRiverbedSerialData(csStockData.GetDataKind());

                                    // 河床形状は1次元
                                    for (lWk3 = 1; lWk3 <= m_lDim1; lWk3++)
									{
										((HySRiverbedSerialData)csaData[0]). SetAltitudeData(lWk3, 0.0);
									}

								}
								else if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_HQ))
								{
									// The HQ form leaves the table scan without building data, so
									// a match here returns an empty list and the external CSV path
									// is not tried.
									break;
								}

								// データを入れる
								lWk4 = ((HySTimeSeriesCellArray)csWkData).GetCount();
								((HySTimeSeriesCellArray)csWkData).SetCursorFirst();
								// Every time step is visited from the first one, and the cursor is
								// advanced at the end of each pass, including for skipped entries.
								for(lWk6 = 0; lWk6 < lWk4; lWk6++)
								{
									HySCellArray csCellData = ((HySTimeSeriesCellArray)csWkData).GetCursorData() as HySCellArray;
									// Entries that are not HySCellArray add nothing for that step.
									if(csCellData != null)
									{
										csTime = new HySTime(0);
										// The step's last time becomes the point time, and each
										// added point receives its own clone of csTime.
										csTime.SetTime(csCellData.GetLastTime().Clone());
										if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_LINE))
										{
											for(lWk3 = 0; lWk3 < m_lDim1;lWk3++)
											{
												for(lWk2 = 0; lWk2 < m_lCellDataNum;lWk2++)
												{
													// Series are grouped by cell: with 2 elements per
													// cell, cell 1 element 1 lands in series 1 × 2 + 1 =
													// 3.
													lWk5 = lWk3 * m_lCellDataNum + lWk2;
													((HySGraphLineTimeSeries)csaData[lWk5]).AddData(csTime.Clone(), csCellData.GetCell(lWk3).m_dData[lWk2]);
												}
											}
										}

										else if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_HYDROHYETO))
										{
											if(csLineGraph != null)
											{
												if(csCellNum != null)
												{
													// The cell number is 1-based and falls back to cell
													// 1 when it exceeds the cell count or is zero or
													// below.
													lWk5 = (csCellNum.m_lValue > m_lDim1 || csCellNum.m_lValue < 1) ? 1 : csCellNum.m_lValue;
												}
												else
												{
													// 入力されていない場合は1番目のセルを表示する。
													lWk5 = 1;
												}
												// Runs for exactly one cell, the 0-based index lWk5
												// - 1; with 5 cells, a cell number of 3 reads index
												// 2, while 7 or 0 read index 0.
												for(lWk3 = lWk5 - 1; lWk3 < lWk5;lWk3++)
												{
													for(lWk2 = 0; lWk2 < m_lCellDataNum;lWk2++)
													{
														// Fetches by csRefID the graph that was created for
														// element lWk2 when the containers were built.
														csLineGraph = ((HySGraphLineTimeSeries)((HySHydroHyetoData)csaData[lWk2]).GetTimeSeriesGraph(csRefID));
														csLineGraph.AddData(csTime.Clone(), csCellData.GetCell(lWk3).m_dData[lWk2]);
													}
												}
											}
										}
										else if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_RIVERBEDSERIALE))
										{
											dWk1 = 0.0;
											// One kilo graph per time step, filled cell by cell
											// and then element by element, so with 2 elements per
											// cell it holds m_lDim1 × 2 values.
											csLineLaneKiloGraph = ((HySRiverbedSerialData)csaData[0]).CreateTimeSerialKilo(csStockData.GetDataKind(), csTime);
											for(lWk3 = 0; lWk3 < m_lDim1;lWk3++)
											{
												for(lWk2 = 0; lWk2 < m_lCellDataNum;lWk2++)
												{
													dWk1 = csCellData.GetCell(lWk3).m_dData[lWk2];
													csLineLaneKiloGraph.AddData(dWk1);
												}
											}
										}
										else if(m_csDataKind[lWk1, 2].Equals(HySDispDefine.STOCKDATA_KIND_HQ))
										{
											// 処理なし
										}
										csTime = null;
									}

									((HySTimeSeriesCellArray)csWkData).MoveCursorNext();
								}
								if(csaData != null)
								{
									// lWk1 is reused here; the break right after this block ends
									// the table scan, so the outer loop never resumes with the
									// changed value.
									for(lWk1 = 0; lWk1 < csaData.GetLength(0);lWk1++)
									{
										csDataList.AddLast(csaData[lWk1]);
									}
									csaData = null;
								}
							}
							break;
						}

						break;
					}
				}
				catch
				{
					csaData = null;
				}
			}

			// Reached only when no table row matched and the stock data kind is the external kind;
			// the save name gives the CSV path.
			if(!bKindCheck && csStockData.GetDataKind().Equals(HySDispDefine.STOCKDATA_KIND_EXTERNAL))
			{
				try
				{
					HySFile csFile = new HySFile(csStockData.GetSaveName());

					// External data
					csaData = ReadExternalCSVFile(csFile);

					if(csaData != null)
					{
						// Line graph form: each column series that has at least one point is added
						// as it is.
						if(csKind.Equals(HySDefine.DISP_FORM_LINE_GRAPH))
						{
							for(lWk1 = 0; lWk1 < csaData.GetLength(0);lWk1++)
							{
								if(((HySGraphLineTimeSeries)csaData[lWk1]).GetCount() > 0)
								{
									csDataList.AddLast(csaData[lWk1]);
								}
							}
						}
						else if(csKind.Equals(HySDefine.DISP_FORM_HYDRO_HYETO_GRAPH))
						{
							// By default every column, 1-based lWk2 to lWk3, becomes a hydro/hyeto
							// object. When the key info reports entries and DATA_DIM1 is above 1,
							// the range narrows to one column chosen by csCellNum, which falls
							// back to 1 when it exceeds the column count; with 4 columns and cell
							// number 2, only index 1 is used.
							lWk2 = 1;
							lWk3 = csaData.GetLength(0);
							lWk5 = 0;
							HySDataHashTable csData = csStockData.GetKeyInfo(ref lWk5);

							if(lWk5 > 0)
							{
								if(csData[HySCalResultDataQueryFieldNames.DATA_DIM1] != null &&
									((HySLong)csData[HySCalResultDataQueryFieldNames.DATA_DIM1]).m_lValue > 1)
								{
									if(csCellNum != null)
									{
										lWk2 = csCellNum.m_lValue > csaData.GetLength(0) ? 1 : csCellNum.m_lValue;
									}
									else
									{
										// セル番号で指定されていない場合はデフォルトの１番目のセルとする
										lWk2 = 1;
									}
									lWk3 = lWk2;
								}
							}

							for(lWk1 = lWk2 - 1; lWk1 < lWk3;lWk1++)
							{
								lWk6 = ((HySGraphLineTimeSeries)csaData[lWk1]).GetCount();
								if(lWk6 > 0)
								{
									csHydroHyeto = new HySHydroHyetoData();
									// Each non-empty column gets a new hydro/hyeto object whose
									// graph, keyed by the time-derived ID, takes the column's
									// points and data meaning.
									csLineGraph = (HySGraphLineTimeSeries)(csHydroHyeto.CreateTimeSeriesGraph(csHydroLineID, ((HySGraphLineTimeSeries)csaData[lWk1]).GetDataMeaning()));
									csLineGraph.CopyData((HySGraphLineTimeSeries)csaData[lWk1]) ;
									csLineGraph.SetDataMeaning(((HySGraphLineTimeSeries)csaData[lWk1]).GetDataMeaning());

									csDataList.AddLast(csHydroHyeto);
								}
							}
						}
						else if(csKind.Equals(HySDefine.DISP_FORM_RIVERBED_SHAPE))
						{
							// At least two columns are needed; the row count and the times come
							// from the first column.
							if(csaData.GetLength(0) > 1)
							{
								lWk4 = ((HySGraphLineTimeSeries)csaData[0]).GetCount();
								if(lWk4 > 0)
								{
									HySRiverbedSerialData csSerialData =
											new HySRiverbedSerialData(((HySGraphLineTimeSeries)csaData[0]).GetDataMeaning());

									// 初期化処理
                                    for (lWk1 = 1; lWk1 <= csaData.GetLength(0); lWk1++)
                                    {  
										csSerialData.SetAltitudeData(lWk1, 0.0);
									}

									double	dWk = 0.0;
									// One kilo graph per row of the first column, holding one
									// value per column; a column with fewer points contributes 0,
									// so columns of 3, 2 and 3 points give a third graph of (v, 0,
									// v).
									for(lWk3 = 0; lWk3 < lWk4; lWk3++)
									{
										csLineLaneKiloGraph = csSerialData.CreateTimeSerialKilo(
												((HySGraphLineTimeSeries)csaData[0]).GetDataMeaning(),
												((HySGraphLineTimeSeries)csaData[0]).GetTime(lWk3));

										for(lWk1 = 0; lWk1 < csaData.GetLength(0); lWk1++)
										{
											dWk = 0.0;

											// データの無い位置には0を入れる
											if(((HySGraphLineTimeSeries)csaData[lWk1]).GetCount() > lWk3)
											{
												dWk = ((HySGraphLineTimeSeries)csaData[lWk1]).GetData(lWk3);
											}
											csLineLaneKiloGraph.AddData(dWk);
										}
									}

									csDataList.AddLast(csSerialData);
								}
							}
						}
						else if(csKind.Equals(HySDefine.DISP_FORM_HQ_GRAPH))
						{
							// One HQ object per non-empty column; each point's time value is read
							// as the water level and its data as the flow, matching the numeric
							// first column of a "Value" CSV.
							for(lWk1 = 0; lWk1 < csaData.GetLength(0);lWk1++)
							{
								lWk6 = ((HySGraphLineTimeSeries)csaData[lWk1]).GetCount();
								if(lWk6 > 0)
								{
									csHQData = new HySHQData();
									csHQGraph = csHQData.CreateHQGraph(csHydroLineID);
									((HySGraphLineTimeSeries)csaData[lWk1]).SetCursorFirst();
									for(lWk4 = 0; lWk4 < lWk6; lWk4++)
									{
										csTime = ((HySGraphLineTimeSeries)csaData[lWk1]).GetCursorTime();
										dWk1 = csTime.GetTime(); // 水位
										dWk2 = ((HySGraphLineTimeSeries)csaData[lWk1]).GetCursorData();//流量
										csHQGraph.AddHQData(dWk1, dWk2);
										((HySGraphLineTimeSeries)csaData[lWk1]).MoveCursorNext();
									}
									csDataList.AddLast(csHQData);
								}
							}
						}

						csaData = null;
					}
				}
				catch
				{
					csaData = null;
				}
			}

			// The list is always returned, and it is empty when nothing matched or the conversion
			// failed.
			return csDataList;
		}

		//####################################################################################################
		/// <summary>
		/// 外部データのCSVファイルを読み込む
		/// </summary>
		/// <param name="csFile">読み込むファイル</param>
		/// <returns>読み込んだデータの配列（見出し行が無い場合はnull）</returns>
		private HySDataRoot[] ReadExternalCSVFile(HySFile csFile)
		{

			HySString csWkLine = new HySString();
			HySDataRoot[] csaData = null;
			// A missing file or a failed open returns null.
			if(csFile.Exist())
			{
				if(csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR) == 0)
				{
					// Lines before the header are skipped. The header is the first line whose
					// first field is "Time" or "Value", and ReadExternalCSV reads the remaining
					// lines from the same open file before it is closed.
					while(csFile.ReadText(ref csWkLine) != 0)
					{
						if(csWkLine.ToString() != null)
						{
							string[] sWk = ( csWkLine.ToString()).Split(new char[] {','});

							if(sWk.LongLength > 0 && (sWk[0].Equals("Time") || sWk[0].Equals("Value")))
							{
								csaData = ReadExternalCSV(csFile, sWk);
								break;
							}
						}
					}
					csFile.Close();
				}
			}

			return csaData;
		}

		/// <summary>
		/// Reads every data row after the header into one series per value column. The header's
		/// first field decides whether column 0 is parsed as a date and time or as a plain number.
		/// </summary>
		private HySDataRoot[] ReadExternalCSV(HySFile csFile, string[] sHeadWk)
		{
			double dWk1;
			long lWk1 = 0, lCnt = 0;
			HySString csWkLine = new HySString();
			string[] sWk;
			double dWk = 0.0;
			HySTime csTime;
			long lCnt3 = 0;
			HySDataRoot[] csaData = null;
			bool bWk = false;

			if(sHeadWk.Length > 0)
			{
				lCnt3 = sHeadWk.LongLength;
				// The series count is the header field count minus the first field, so "Time,A,B"
				// gives 2 series; a header with only one field leaves csaData null.
				lCnt = lCnt3 <= 0 ? 0 : lCnt3 - 1;
			}

			if(lCnt > 0)
			{
				if(sHeadWk[0].Equals("Time"))
				{
					bWk = true;
				}

				csaData = new HySDataRoot[lCnt];
				for(int i = 0; i < csaData.GetLength(0);i++)
				{
					// Every series gets the ANY_VALUE kind, whatever the stock data kind is.
					HySObjectKind csKindExternalData = HySDataKindDefine.ANY_VALUE;
					csaData[i] = new HySGraphLineTimeSeries(csKindExternalData);
				}
			}


			// データ行を読み込み、列ごとの時系列データに入れる
			while(csFile.ReadText(ref csWkLine) != 0)
			{
				sWk = (csWkLine.ToString()).Split(new char[] {','});
				lCnt3 = sWk.LongLength;
				// Each row's own field count drives the loop, independent of the header width.
				lCnt = lCnt3 <= 0 ? 0 : lCnt3 - 1;
				for(int k = 0; k < lCnt; k++)
				{
					try
					{
						// A value cell that does not parse is skipped, leaving a gap in that
						// column's series only.
						dWk = double.Parse(sWk[k + 1]);
					}
					catch
					{
						continue;
					}
					try
					{
						if(bWk)
						{
							csTime = new HySTime(0);
							dWk1 = 0.0; // 時刻
							// The time is stored as whole seconds from the reference instant
							// parsed here, with the fraction dropped by the cast to long. Rows
							// whose time does not parse, and value fields beyond the header
							// columns, raise exceptions that the empty catch swallows, so those
							// points are dropped.
							DateTime input = DateTime.Parse("1/1/1970 0:0:0");
							DateTime input2 = DateTime.Parse(sWk[0]);
							TimeSpan span = input2 - input;
							dWk1 = span.TotalSeconds;

							csTime.SetTime((long)dWk1);
							((HySGraphLineTimeSeries)csaData[k]).AddData(csTime.Clone(), dWk);
						}
						else
						{
							csTime = new HySTime(0);
							// A "Value" header means column 0 holds a number (the water level in HQ).
							dWk1 = double.Parse(sWk[0]); // 時刻
							// The number is kept as a double time, which the HQ branch reads back
							// with GetTime as the water level.
							csTime.SetTime(dWk1);
							((HySGraphLineTimeSeries)csaData[k]).AddData(csTime.Clone(), dWk);
						}
					}
					catch
					{
					}
				}
			}

			return csaData;
		}

		//####################################################################################################

		/// <summary>
		/// デシリアライズ時のバージョンを得る。
		/// </summary>
		/// <returns>デシリアライズ時バージョン。</returns>
		public string GetDecodedVersion()
		{
			return m_sDecodedVersion;
		}


		/// <summary>
		/// プログラムのバージョンを得る。
		/// </summary>
		/// <returns>現在のクラス構造のバージョン。</returns>
		public string GetNowVersion()
		{
			// このクラスのバージョン
			return "1.00";
		}


		/// <summary>
		/// 現在のクラスのバージョンをセットする。
		/// </summary>
		public void SetNowVersion()
		{
			m_sDecodedVersion = GetNowVersion();
		}


		/// <summary>
		/// デシリアライズインターフェイスにコールバック関数。
		/// </summary>
		public virtual void PostDeserialize()
		{
			// No stored version needs conversion, so a mismatch only replaces the stored version
			// with the current one.
			if(GetDecodedVersion() != GetNowVersion())
			{
				switch(GetDecodedVersion())
				{
					case "1.00":
						break;
					default:
						break;
				}
				SetNowVersion();
			}
		}


		/// <summary>
		/// デシリアライズインターフェイスにコールバック関数。
		/// </summary>
		/// <param name="csObj">未使用</param>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(Object csObj)
		{
			// Runs the version check once the runtime has finished deserializing this object.
			PostDeserialize();
		}
	}
}
