//オブジェクトのロケーション情報と図形情報からKMLファイルを出力する
namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using CommonMP.HYSSOP.CoreImpl.HSData;
    using CommonMP.HYSSOP.Interface.HSData;

	/// <summary>
	/// KMLファイル<br/>
	/// </summary>
	public class HySCreateKmlFile
	{
		/// <summary>
		/// Output path chosen by CreateKmlFileFromFigureData and read by KmlFileOut on every
		/// append, so KmlFileOut can only be called after that method has set it.
		/// </summary>
		HySString m_csOutPath;
		/// <summary>
		/// Symbol kind text mapped to an icon path that already has the home directory in front.
		/// ReadSymbolTable fills it once in the constructor, and it is left empty when the setting
		/// or file is missing. CreateKmlSymbol reads it to pick the href, and SymbolToGeoClass
		/// searches its values to turn an href back into a kind.
		/// </summary>
		Hashtable m_csSymTable;
		/// <summary>
		/// Mesh color table mapping key text (left of '=') to alpha text (right of '='). Lookups
		/// format the key with ToString("0.0"), so a key only matches when the file writes it with
		/// exactly one decimal, e.g. "10.0".
		/// </summary>
		Hashtable m_csColTable;
		/// <summary>
		/// The same keys as m_csColTable, parsed to double and kept in file order. Both are filled
		/// in the same step, so index i here matches an entry there. The mesh code walks this list
		/// in order and stops at the first fitting key, so the file order sets which threshold
		/// wins.
		/// </summary>
		List<double> m_lColKey;

		/// <summary>
		/// マップNE位置緯度
		/// </summary>
		protected double m_dNELatitude = -90;
		/// <summary>
		/// マップNE位置経度
		/// </summary>
		protected double m_dNELongitude = -180;
		/// <summary>
		/// マップSW位置緯度
		/// </summary>
		protected double m_dSWLatitude = 90;
		/// <summary>
		/// マップSW位置経度
		/// </summary>
		protected double m_dSWLongitude = 180;
		/// <summary>
		/// 緯度次元
		/// </summary>
		protected long m_lLatDim = 0;
		/// <summary>
		/// 経度次元
		/// </summary>
		protected long m_lLonDim = 0;
		/// <summary>
		/// Cubic spline coefficients shared by init and culc, so init must run for one coordinate
		/// axis before culc evaluates it. SplinePointVec reallocates them for each spline, and each
		/// init overwrites them. This is why x, y and z are fitted and sampled one axis at a time.
		/// </summary>
		double[] a, b, c, d;

		/// <summary>
		///      Tools::CreateKmlFile<br/>
		///      処理概要        : コンストラクタ<br/>
		///      Argment[出力] :<br/>
		///             (Return) : <br/>
		///      関連付        :<br/>
		/// </summary>
		public HySCreateKmlFile()
		{
			// Both tables are read only here, so changes to the configuration files after
			// construction are not seen by this instance.
			ReadSymbolTable();			//View上でのオブジェクトと対応するシンボル情報
			ReadMeshColorTable();		//メッシュ表示の塗色用カラーテーブル
		}

		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: GeoMapFigureDataオブジェクトからKMLファイルを作成する<br/>
		/// Argment[入力] :csFigData : 地図上に描かれた図形<br/>
		///            csOutPath : 出力先ファイルパス<br/>
		/// Argment[出力] :出力結果<br/>
		/// </summary>
		public long CreateKmlFileFromFigureData(HySGeoMapFigureData csFigData, HySString csOutPath)
		{
			long lCount = 0;
			HySGeometry csGeo = null;
			string stKml = "";

			// An empty figure list returns -1 before the output path is touched, so an existing
			// file at that path is left as it was; success returns 0.
			lCount = csFigData.GetCount();
			if (lCount == 0) return -1;

			m_csOutPath = csOutPath;
			// Path fallback order: the argument, then the KMLFILE_OUT_PATH environment setting,
			// then the fixed path on the next line. A null or zero-length value moves to the next
			// step.
			if (m_csOutPath == null || m_csOutPath.GetLength() < 1) m_csOutPath = HySEnvInf.GetEnvInf(new HySString("KMLFILE_OUT_PATH"));
			if (m_csOutPath == null || m_csOutPath.GetLength() < 1) m_csOutPath = new HySString(@"c:\kml.kml");
			// KmlFileOut only appends, so the old file is removed first; without this a second
			// export to the same path would add a second document after the first. File.Delete
			// does nothing when the file does not exist.
			System.IO.File.Delete(m_csOutPath.ToString());

			// The header stays in stKml and reaches disk together with the first placemark,
			// because the buffer is only cleared after the first write.
			CreateKmlHeader(ref stKml);	//ヘッダ作る
			csFigData.SetCursorFirst();
			// The count read before the loop drives the cursor walk; each pass reads the current
			// item and then advances the cursor.
			for (int i = 0; i < lCount; i++)
			{
				csGeo = csFigData.GetCursorData();
				// A geometry of a type CreateKmlData does not handle adds nothing to the buffer,
				// so no placemark is written for it.
				CreateKmlData(csGeo, ref stKml);			//図形のデータからKMLファイル作る
				// Each placemark is appended as soon as it is built, so at most the header plus
				// one placemark is held in memory.
				KmlFileOut(stKml);							//ファイルへ書き込む
				stKml = "";
				csFigData.MoveCursorNext();
			}

			// The closing tags go out in a final append, so the file is only complete once this
			// step runs.
			stKml += "</Document>\n";
			stKml += "</kml>\n";
			KmlFileOut(stKml);

			return 0;
		}

		// 図形のデータからKMLファイル作る
		private void CreateKmlData(HySGeometry csGeo, ref string stKml)
		{
			// The four type checks are separate ifs rather than else-ifs. Each geometry class is
			// listed in only one of them, so one builder fills this buffer. The polygon and
			// polyline builders assign to it while the text and symbol builders append; both give
			// the same result because it starts empty.
			string csKmlSource = "";

			#region KMLファイルに書き出せるなら図形のタイプ毎にKML文字列作成
			//KMLファイルに書き出せるなら図形のタイプ毎にKML文字列作成
			if (csGeo is HySGeometryEllipse || csGeo is HySGeometryPolygon ||
				csGeo is HySGeometryRectangle)
			{
				CreateKmlPolygon(csGeo, ref csKmlSource);
			}

			if (csGeo is HySGeometryLine || csGeo is HySGeometryPolyLine ||
				csGeo is HySGeometrySpline)
			{
				CreateKmlPolyLine(csGeo, ref csKmlSource);
			}

			if (csGeo is HySGeometryText)
			{
				CreateKmlText(csGeo, ref csKmlSource);
			}

			if (csGeo is HySGeometrySymbol)
			{
				CreateKmlSymbol(csGeo, ref csKmlSource);
			}
			#endregion

			stKml += csKmlSource;
		}
		//xml先頭部作る
		private void CreateKmlHeader(ref string stKml)
		{
			// The header is assigned, not appended, and replaces anything already in the caller's
			// buffer, so it has to be built before any placemark.
			string csKmlSource = "";

			csKmlSource += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n";
			csKmlSource += "<kml xmlns=\"http://earth.google.com/kml/2.2\">\n";
			csKmlSource += "<Document>\n";
			csKmlSource += "    <name>Figure.kml</name>\n";

			stKml = csKmlSource;

		}
		//ポリラインのKML文字列作る
		private void CreateKmlPolyLine(HySGeometry csGeo, ref string stKml)
		{
			string csKmlSource = "";
			string   csPointVec = "";
			string   stType = "";
			string   stColor = ""; 
			string   stLineWidth = "";		
			HySID csID = null;
			
			csID = csGeo.GetID();
			// A missing ID is written as an empty id attribute, which the import reads back as an
			// empty HySID.
			if (csID == null) csID = new HySID("");

			// Type 0 picks the line color and its transparency, formatted as aabbggrr hex.
			ColorToString(csGeo, 0, ref stColor);				//カラーテーブルテータを文字列に変換する

			stLineWidth = csGeo.GetLineWidth().ToString();

			//xmlソースファイル作成
			if (csGeo is HySGeometryLine)
			{
				// The name element carries this type tag, which ConvertToClass compares against
				// its fixed strings to pick the class on import, so the two sets of strings must
				// stay equal.
				stType = "Nm_LINE";
			}
			else if(csGeo is HySGeometryPolyLine)
			{
				stType = "Nm_POLYLINE";
			}
			else
			{
				// Spline is the fallback because CreateKmlData only routes Line, PolyLine and
				// Spline here.
				stType = "Nm_SPLINE";
			}
			// PolyLineToGeoClass looks for this exact text, spaces included, and skips 17
			// characters (these 16 plus the opening quote) to reach the ID. For '<Placemark id =
			// "A1">' it reads "A1"; changing the spacing breaks the import.
			csKmlSource += "    <Placemark id = ";
			csKmlSource += "\"" + csID.GetString().ToString() + "\">\n";
			csKmlSource += "     <name>" + stType + "</name>\n";
			csKmlSource += "     <Style>\n";
			csKmlSource += "      <LineStyle>\n";
			// The line color is the first color element in the placemark, which is the one the
			// import takes as the line color.
			csKmlSource += "       <color>" + stColor + "</color>\n";
			// The import parses this value with short.Parse, so only integer text can be read
			// back.
			csKmlSource += "       <width>" + stLineWidth + "</width>\n";
			csKmlSource += "      </LineStyle>\n";
			csKmlSource += "     </Style>\n";
			csKmlSource += "     <LineString>\n";

			// Extrude, tessellate and altitude mode elements go inside LineString, before the
			// coordinates.
			SetAltitudeMode(csGeo, ref csPointVec);				//高度モードの設定をKMLファイルに書き出す
			csKmlSource += csPointVec;

			csKmlSource += "      <coordinates>\n";
			csPointVec = "";
			// Each point is written on its own line ending in "\n", which both the figure import
			// and the mesh import rely on to split points.
			PolyLinePointVec(csGeo, ref csPointVec);			//「ポリライン」点列データをKMLファイルに書き出す
			csKmlSource += csPointVec;
			csKmlSource += "      </coordinates>\n";

			csKmlSource += "     </LineString>\n";
			csKmlSource += "    </Placemark>\n";
			stKml = csKmlSource;
		}
		//ポリゴンのKML文字列作る
		private void CreateKmlPolygon(HySGeometry csGeo, ref string stKml)
		{
			string stKmlSource = "";
			string stPointVec = "";
			string stType = "";
			string stColorLine = "";
			string stColorPoly = "";
			string stLineWidth = "";
			string stFillStyle = "";

			HySID csID = null;
			
			csID = csGeo.GetID();
			if (csID == null) csID = new HySID("");

			// The line color comes first and the fill color second. PolygonToGeoClass takes the
			// second color element as the fill color, so this order must not change.
			ColorToString(csGeo, 0, ref stColorLine);			//カラーテーブルテータを文字列に変換する
			ColorToString(csGeo, 1, ref stColorPoly);

			stLineWidth = csGeo.GetLineWidth().ToString();
			// The fill style is written as the enum's integer value; on import only "2" becomes
			// BLANK and any other value becomes FILL.
			stFillStyle = ((int)csGeo.GetFillStyle()).ToString();

			//xmlソースファイル作成
			if (csGeo is HySGeometryPolygon)
			{
				stType = "Nm_POLYGON";
			}
			else if(csGeo is HySGeometryRectangle) 
			{
				stType = "Nm_RECT";
			}
			else 
			{
				// Ellipse is the fallback because CreateKmlData only sends Ellipse, Polygon and
				// Rectangle here.
				stType = "Nm_ELLIPSE";
			}
			stKmlSource += "    <Placemark id = ";
			stKmlSource += "\"" + csID.GetString().ToString() + "\">\n";
			stKmlSource += "     <name>" + stType + "</name>\n";
			stKmlSource += "     <Style>\n";
			stKmlSource += "      <LineStyle>\n";
			stKmlSource += "       <color>" + stColorLine + "</color>\n";
			stKmlSource += "       <width>" + stLineWidth + "</width>\n";
			stKmlSource += "      </LineStyle>\n";
			stKmlSource += "      <PolyStyle>\n";
			stKmlSource += "       <color>" + stColorPoly + "</color>\n";
			stKmlSource += "       <fill>" + stFillStyle + "</fill>\n";
			// The outline flag is fixed at 1 and is not read back on import.
			stKmlSource += "       <outline>1</outline>\n";
			stKmlSource += "      </PolyStyle>\n";
			stKmlSource += "     </Style>\n";
			stKmlSource += "     <Polygon>\n";

			SetAltitudeMode(csGeo, ref stPointVec);				//高度モードの設定をKMLファイルに書き出す
			stKmlSource += stPointVec;

			// Only an outer ring is written; the shapes have no holes.
			stKmlSource += "      <outerBoundaryIs>\n";
			stKmlSource += "      <LinearRing>\n";
			stKmlSource += "       <coordinates>\n";
			// PolygonPointVec assigns rather than appends to stPointVec, so the altitude text
			// already copied out of it is not repeated here.
			PolygonPointVec(csGeo, ref stPointVec);				//「ポリゴン」点列データをKMLファイルに書き出す
			stKmlSource += stPointVec;
			stKmlSource += "       </coordinates>\n";
			stKmlSource += "      </LinearRing>\n";
			stKmlSource += "      </outerBoundaryIs>\n";

			stKmlSource += "     </Polygon>\n";
			stKmlSource += "    </Placemark>\n";
			
			stKml = stKmlSource;
			return;
		}
		//文字列のKML文字列作る
		private void CreateKmlText(HySGeometry csGeo, ref string stKml)
		{
			HySGeoPoint csPos = null;
			double dLong = 0, dLat = 0, dAlt = 0;
			string   stKmlSource = "";
			HySString csText = null;
			string   stPointVec = "";
			HySID csID = null;
			HySGeometryText csGeoText = null;

			csID = csGeo.GetID();
			if (csID == null) csID = new HySID("");
			csGeoText = (HySGeometryText)csGeo;

			// Here stKmlSource holds only the line color string, which is used as the label color.
			// The placemark text itself is appended straight to stKml below, and the import stores
			// this first color back as the line color.
			ColorToString(csGeo, 0, ref stKmlSource);			//カラーテーブルテータを文字列に変換する

			csPos = csGeoText.GetPosition();
			dLong = csPos.m_dLongitude;
			dLat = csPos.m_dLatitude;
			dAlt = csPos.m_dAltitude;
			
			// Point text is "lon, lat, alt", the order KML uses and SetCoordinates splits on
			// commas.
			stPointVec = "        ";
			stPointVec += (dLong).ToString(); 
			stPointVec += ", "; 
			stPointVec += (dLat).ToString(); 
			stPointVec += ", "; 
			stPointVec += (dAlt).ToString();
			stPointVec += "\n";

			//文字列を取り出す
			csText = new HySString(System.Security.SecurityElement.Escape(csGeoText.GetString().ToString()));
			// The text was escaped on the line above so that characters such as '<' or '&' cannot
			// end the element early. TextToGeoClass reverses this with HtmlDecode.
			csText += "\n";

			//xmlソースファイル作成
			stKml += "    <Placemark id = ";
			stKml += "\"" + csID.GetString().ToString() + "\">\n";
			stKml += "     <name>Nm_TEXT</name>\n";
			stKml += "     <Style>\n";
			stKml += "      <LabelStyle>\n";
			stKml += "       <color>" + stKmlSource + "</color>\n";
			stKml += "       <scale>1</scale>\n";
			stKml += "      </LabelStyle>\n";
			// An icon scale of 0 hides the pin, so only the label is drawn.
			stKml += "      <IconStyle>\n";
			stKml += "       <scale>0</scale>\n";
			stKml += "      </IconStyle>\n";
			stKml += "     </Style>\n";

			// A second name element carries the text itself. ConvertToClass reads only the first
			// name element (the Nm_TEXT tag), while TextToGeoClass skips past it to read this one.
			stKml += "     <name>\n";
			stKml += csText.ToString();
			stKml += "     </name>\n";

			stKml += "     <Point>\n";
			stKml += "      <coordinates>\n";
			stKml += stPointVec;
			stKml += "      </coordinates>\n";
			stKml += "     </Point>\n";
			stKml += "    </Placemark>\n";
		
		}
		//シンボルのKML文字列作る
		private void CreateKmlSymbol(HySGeometry csGeo, ref string stKml)
		{
			HySGeoPoint csPos = null;
			double lLong = 0, lLat = 0, lAlt = 0;
			string   stPointVec = "";
			string   stIcon = "";
			HySObjectKind csSymKind;
			HySString   csFilePath = null;
			HySID csID = null;
			HySGeometrySymbol csSym = null;

			csID = csGeo.GetID();
			if (csID == null) csID = new HySID("");
			csSym = (HySGeometrySymbol)csGeo;

			// Type 2 picks the symbol color and its transparency.
			ColorToString(csGeo, 2, ref stIcon);									//カラーテーブルテータを文字列に変換する

			csPos = csSym.GetPosition();
			lLong = csPos.m_dLongitude;
			lLat = csPos.m_dLatitude;
			lAlt = csPos.m_dAltitude;
			stPointVec = "        ";
			stPointVec += (lLong).ToString(); 
			stPointVec += ", "; 
			stPointVec += (lLat).ToString(); 
			stPointVec += ", "; 
			stPointVec += (lAlt).ToString();
			stPointVec += "\n";

			csSymKind = csSym.GetSymbolKind();				//変数の宣言&取得
			// With an empty table (setting or file missing) every symbol gets the fallback icon
			// path.
			if (m_csSymTable.Count > 0)							//シンボルテーブルが作られていたら
			{
				string stTmpPath = "";
				// The stored path already holds the home directory. A kind with no entry yields
				// null and gets the default icon below.
				stTmpPath = (string)m_csSymTable[csSymKind.ToString()];
				if (stTmpPath != null) csFilePath = new HySString(stTmpPath);
			}
			if(csFilePath == null)								//ファイルパスがなかったら
			{
				// This fallback path is not in the table unless it is configured there, so on
				// import such a symbol comes back with a default HySObjectKind.
				csFilePath = new HySString(@"c:\kml.png");
			}

			//xmlソースファイル作成
			stKml += "    <Placemark id = ";
			stKml += "\"" + csID.GetString().ToString() + "\">\n";
			stKml += "     <name>Nm_SYMBOL</name>\n";
			stKml += "     <Style>\n";
			stKml += "      <LabelStyle>\n";
			stKml += "       <scale>1</scale>\n";
			stKml += "      </LabelStyle>\n";
			stKml += "       <IconStyle>\n";
			stKml += "       <color>" + stIcon + "</color>\n";
			stKml += "        <colorMode>normal</colorMode>\n";
			stKml += "        <scale>1</scale>\n";
			stKml += "        <Icon>\n";
			stKml += "         <href>\n";
			// The path sits indented on its own line; SymbolToGeoClass trims it before matching it
			// against the table values.
			stKml += "          " + csFilePath.ToString() + "\n";
			stKml += "         </href>\n";
			stKml += "        </Icon>\n";
			stKml += "       </IconStyle>\n";
			stKml += "     </Style>\n";

			stKml += "     <Point>\n";
			stKml += "      <coordinates>\n";
			stKml += stPointVec;
			stKml += "      </coordinates>\n";
			stKml += "     </Point>\n";
			stKml += "    </Placemark>\n";
			
		}
		//ファイルへの出力
		private void KmlFileOut(string stKml)
		{
            // AppendAllText creates the file when it is absent and opens and closes it on each
            // call, so each placemark costs one open, write and close.
            System.IO.File.AppendAllText(m_csOutPath.ToString(), stKml);//テキストファイルへ書きだし
		}

		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: 環境設定SYMBOL_TABLE_FILEで指定されたファイルの内容からタイプとファイルパスのテーブルを作成<br/>
		/// Argment[入力] : なし<br/>
		/// Argment[出力] : なし<br/>
		/// </summary>
		private void ReadSymbolTable()
		{
			HySString csHomeDir = null;
			HySString csConfFilePath = null;
			HySFile csFile = null;
			HySString stLine;
			int iPos = 0, iEq = 0, iFin = 0;
			string stType = "";
			string stKigo = "";
            
			// The table is created before any early return, so the Count check in CreateKmlSymbol
			// and the ContainsValue call in SymbolToGeoClass always find an object, even when it
			// is empty.
			m_csSymTable = new Hashtable();
			m_csSymTable.Clear();

			//CONFディレクトリパスの取得
			csHomeDir = HySEnvInf.GetEnvInf(new HySString("SYMBOL_TABLE_FILE"));
			if (csHomeDir == null) return;						//ファイルパスなければ戻る
			// The setting holds a file name relative to the conf folder under the home directory.
			csConfFilePath = HySEnvInf.GetHomeDirectory() + @"\conf\" + csHomeDir;

			//テーブルファイルを読み込む
			csFile = new HySFile(csConfFilePath);
			// A file that cannot be opened leaves the table empty and raises no error.
			if (0 != csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR))
			{
				return; 
			}

			//テーブルの中身を１行毎に左を変数名、右を値として登録
			stLine = new HySString("");
			while (0 != csFile.ReadText(ref stLine))
			{
				// Only a '#' in the first column marks a comment; an empty line is also skipped.
				if (stLine.ToString().IndexOf("#") == 0 || stLine.ToString() == string.Empty)  continue;
				iFin = stLine.IndexOf("=");
				if (iFin < 0) continue;
				// The split assumes one space on each side of '='. For "RIVER = a.png", '=' is at
				// 6, so the key is the first 5 characters, "RIVER", and the value starts at 8.
				// "A=B" gives an empty key and the line is skipped by the length check below.
				iPos = iFin - 1;
				iEq = iFin + 2;
				stType = stLine.ToString().Substring(0, iPos);
				// The stored path gets the home directory prepended here; CreateKmlSymbol writes
				// it as it is, and the import matches the written path against it.
				stKigo = HySEnvInf.GetHomeDirectory().ToString() + @"\" + stLine.ToString().Substring(iEq);
				if (stType.Length > 0 && stKigo.Length > 0)
				{
					// Hashtable.Add throws ArgumentException on a duplicate key, so each symbol
					// kind may appear once in the file.
					m_csSymTable.Add(stType, stKigo);
				}
			}
			csFile.Close();
			csFile = null;
		}
		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: 環境設定MESH_RANGEで指定されたファイルの内容からカラーテーブルを作成<br/>
		/// Argment[入力] : なし<br/>
		/// Argment[出力] : なし<br/>
		/// </summary>
		private void ReadMeshColorTable()
		{
			HySString csHomeDir = null;
			HySString csConfFilePath = null;
			HySFile csFile = null;
			HySString stLine;
			int iPos = 0, iEq = 0, iFin = 0;
			string stType = "";
			string stKigo = "";
			
			m_csColTable = new Hashtable();
			m_lColKey = new List<double>();
			m_csColTable.Clear();
			m_lColKey.Clear();

			//CONFディレクトリパスの取得
			csHomeDir = HySEnvInf.GetEnvInf(new HySString("MESH_RANGE"));
			if (csHomeDir == null) return;						//ファイルパスなければ戻る
			csConfFilePath = HySEnvInf.GetHomeDirectory() + @"\conf\" + csHomeDir;

			//テーブルファイルを読み込む
			csFile = new HySFile(csConfFilePath);
			if (0 != csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.NOT_MK_DIR))
			{
				return; 
			}

			//テーブルの中身を１行毎に左を変数名、右を値として登録
			stLine = new HySString("");
			while (0 != csFile.ReadText(ref stLine))
			{
				if (stLine.ToString().IndexOf("#") == 0 || stLine.ToString() == string.Empty)  continue;
				iFin = stLine.IndexOf("=");
				if (iFin < 0) continue;
				iPos = iFin - 1;
				iEq = iFin + 2;
				stType = stLine.ToString().Substring(0, iPos);
				// Unlike the symbol table, the value is stored as written, with no home directory
				// in front.
				stKigo = stLine.ToString().Substring(iEq);
				if (stType.Length > 0 && stKigo.Length > 0)
				{
					// A duplicate key throws here before the key list is extended, so the two
					// collections never get out of step.
					m_csColTable.Add(stType, stKigo);				//カラーテーブルへ値を登録
					// A key that is not a number makes double.Parse throw a FormatException.
					m_lColKey.Add(double.Parse(stType));			//キー値登録
				}
			}
			csFile.Close();
			csFile = null;
		}


		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: 高度モードをKMLファイルに書き出す<br/>
		/// Argment[入力] : csGeo : 地図上に描かれた図形<br/>
		/// Arugment[出力]: stKml : KML文字列<br/>
		/// </summary>
		private void SetAltitudeMode(HySGeometry csGeo, ref string stKml)
		{
			string stWriteText = "";
			string stAtlMode = "";
			long bExt = 0, bTess = 0;
			HySGeometry.AltMode alMode = HySGeometry.AltMode.ABSOLUTE;

			// Each flag is written as 0 or 1; the import treats only "1" as on.
			if (csGeo.GetExtrudeMode())
			{
				bExt = 1;			//オンならtrueかつ1
			}

			if (csGeo.GetTessellateMode())
			{
				bTess = 1;			//オンならtrueかつ1
			}

			alMode = csGeo.GetAltMode();
			// Any mode other than the two ground modes is written as "absolute", and the import
			// maps the three strings back the same way.
			switch (alMode)
			{
				case HySGeometry.AltMode.CLAMP_TO_GND:
					stAtlMode = "clampToGround";
					break;
				case HySGeometry.AltMode.RELATIVE_GND:
					stAtlMode = "relativeToGround";
					break;
				default:
					stAtlMode = "absolute";
					break;
			}

			stWriteText += "      <extrude>" + bExt.ToString() + "</extrude>\n";
			stWriteText += "      <tessellate>" + bTess.ToString() + "</tessellate>\n";
			stWriteText += "      <altitudeMode>" + stAtlMode + "</altitudeMode>\n";
			stKml = stWriteText;
		}

		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: 「ポリライン」点列データをKMLファイルに書き出す<br/>
		/// Argment[入力] : csGeo : 地図上に描かれた図形<br/>
		/// Arugment[出力]: stKml : KML文字列<br/>
		/// </summary>
		private void PolyLinePointVec(HySGeometry csGeo, ref string stKml)
		{
			HySGeometryLine csLine = null;
			HySGeoPoint csPt = null, csPt2 = null;
			HySGeometryPolyLine csPoly = null;
			HySDataLinkedList csLinkList;
			HySDataRoot csRoot;
			HySGeoPoint csPos;
			HySGeometrySpline csSpline = null;
			long lNum = 0;
			string stWriteText = "";
			
			// A line writes exactly two points; SetCoordinates stores point 0 as the start and
			// point 1 as the end.
			if (csGeo is HySGeometryLine)
			{
				csLine = (HySGeometryLine)csGeo;
				csPt = csLine.GetStartPoint();
				csPt2 = csLine.GetEndPoint();

				stWriteText += "        ";
				stWriteText += (csPt.m_dLongitude).ToString(); 
				stWriteText += ", "; 
				stWriteText += (csPt.m_dLatitude).ToString(); 
				stWriteText += ", "; 
				stWriteText += (csPt.m_dAltitude).ToString(); 
				stWriteText += "\n";

				stWriteText += "        ";
				stWriteText += (csPt2.m_dLongitude).ToString(); 
				stWriteText += ", "; 
				stWriteText += (csPt2.m_dLatitude).ToString(); 
				stWriteText += ", "; 
				stWriteText += (csPt2.m_dAltitude).ToString();
				stWriteText += "\n";				
			}
			else if (csGeo is HySGeometryPolyLine)
			{
                csPoly = (HySGeometryPolyLine)csGeo;
				// Points are written in list order; an empty list yields an empty coordinates
				// block.
				csLinkList = csPoly.GetPointList();
				lNum = csLinkList.GetCount();
				for (int i = 0; i < lNum; i++)
				{
					csRoot = csLinkList.GetData(i);
					csPos = (HySGeoPoint)csRoot;
					stWriteText += "        ";
					stWriteText += (csPos.m_dLongitude).ToString(); 
					stWriteText += ", "; 
					stWriteText += (csPos.m_dLatitude).ToString(); 
					stWriteText += ", "; 
					stWriteText += (csPos.m_dAltitude).ToString();
					stWriteText += "\n";
				}
			}
			else
			{
                // A spline is written as sampled points along the fitted curve rather than as its
                // control points.
                csSpline = (HySGeometrySpline)csGeo;
				SplinePointVec(csSpline, ref stWriteText);
			}

			stKml = stWriteText;
		}

		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: 「ポリゴン」点列データをKMLファイルに書き出す<br/>
		/// Argment[入力] : csGeo : 地図上に描かれた図形<br/>
		/// Arugment[出力]: stKml : KML文字列<br/>
		/// </summary>
		private void PolygonPointVec(HySGeometry csGeo, ref string stKml)
		{
			HySGeometryPolygon csPoly = null;
			HySDataLinkedList csLinkList = null;
			HySDataRoot csRoot = null;
			HySGeoPoint csPos = null;
			long lNum = 0;
			string stWriteText = "";
			HySGeometryRectangle csRect = null;
			double dSWLat = 0, dSWLon = 0, dNELat = 0, dNELon = 0;
			double dAlt = 0;
			HySGeometryEllipse csEllipse = null;
		
			if (csGeo is HySGeometryPolygon)
			{
				csPoly = (HySGeometryPolygon)csGeo;
				csLinkList = csPoly.GetPointList();
				lNum = csLinkList.GetCount();
				for (int i = 0; i < lNum; i++)
				{
					csRoot = csLinkList.GetData(i);
					csPos = (HySGeoPoint)csRoot;
					stWriteText += "        ";
					stWriteText += (csPos.m_dLongitude).ToString();
					stWriteText += ", "; 
					stWriteText += (csPos.m_dLatitude).ToString(); 
					stWriteText += ", "; 
					stWriteText += (csPos.m_dAltitude).ToString();
					stWriteText += "\n";
				}
				// The first point is written again to close the ring, so a 3-point polygon yields
				// 4 coordinate lines.
				csRoot = csLinkList.GetData(0);
				csPos = (HySGeoPoint)csRoot;
				stWriteText += "        ";
				stWriteText += (csPos.m_dLongitude).ToString();
				stWriteText += ", "; 
				stWriteText += (csPos.m_dLatitude).ToString(); 
				stWriteText += ", "; 
				stWriteText += (csPos.m_dAltitude).ToString();
				stWriteText += "\n";
			}
			else if (csGeo is HySGeometryRectangle)
			{
				// The rectangle becomes five corners: SW, SE, NE, NW, then SW again, all at one
				// altitude. For SW (lat 35, lon 139) and NE (36, 140) the lines read 139,35 /
				// 140,35 / 140,36 / 139,36 / 139,35. The import reads point 0 as SW and point 2 as
				// NE.
				csRect = (HySGeometryRectangle)csGeo;
				dSWLat = csRect.GetSWLatitude();
				dSWLon = csRect.GetSWLongitude();
				dNELat = csRect.GetNELatitude();
				dNELon = csRect.GetNELongitude();
				dAlt  = csRect.GetAltitude();

				stWriteText += "        ";
				stWriteText += (dSWLon).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dSWLat).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dAlt).ToString();
				stWriteText += "\n";

				stWriteText += "        ";
				stWriteText += (dNELon).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dSWLat).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dAlt).ToString();
				stWriteText += "\n";

				stWriteText += "        ";
				stWriteText += (dNELon).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dNELat).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dAlt).ToString();
				stWriteText += "\n";

				stWriteText += "        ";
				stWriteText += (dSWLon).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dNELat).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dAlt).ToString();
				stWriteText += "\n";

				stWriteText += "        ";
				stWriteText += (dSWLon).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dSWLat).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dAlt).ToString();
				stWriteText += "\n";
			}
			else
			{
				csEllipse = (HySGeometryEllipse)csGeo;
				EllipsePointVec(csEllipse, ref stWriteText);
			}

			stKml = stWriteText;
			return;
		}
		
		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: 「スプライン」点列データをKMLファイルに書き出す<br/>
		/// Argment[入力] : csGeo : 地図上に描かれた図形<br/>
		/// Arugment[出力]: stKml : KML文字列<br/>
		/// </summary>
		private void SplinePointVec(HySGeometrySpline csSpline, ref string stKml)
		{
			long lNum = 0;
			int i = 0;
			int N = 0;
			// The copies hold up to 256 control points.
			double[] x = new double[256];
			double[] y = new double[256];
			double[] z = new double[256];
			double[] xp;
			double[] yp;
			double[] zp;
			HySDataLinkedList csLinkList = csSpline.GetPointList();
			lNum = csLinkList.GetCount();
			N = (int)lNum;
			for(i = 0; i < lNum; i++)
			{
				HySDataRoot csRoot = csLinkList.GetData(i);
				HySGeoPoint csPos = (HySGeoPoint)csRoot;
				x[i] = csPos.m_dLongitude;
				y[i] = csPos.m_dLatitude;
				z[i] = csPos.m_dAltitude;
			}

			// Sized N+1 so that index n = N-1, set by init as the natural end, is in range.
			this.a = new double[N+1];
			this.b = new double[N+1];
			this.c = new double[N+1];
			this.d = new double[N+1];

			// 100 samples per segment plus the end point, so 4 control points give 3*100+1 = 301
			// entries.
			xp = new double[(lNum-1)*100+1];
			yp = new double[(lNum-1)*100+1];
			zp = new double[(lNum-1)*100+1];

			double j;
			double kmax;

			// Each axis is fitted against the point index as its parameter, so t runs from 0 to
			// N-1.
			kmax = N-1;

			// Fits one axis at a time into the shared coefficients, then samples it before the
			// next init overwrites them.
			init(x, N);
			// The parameter steps by 0.01 through 0..N-1, with each whole number being one control
			// point. It is computed from the sample number, so the last sample lies on kmax.
			for (j=0, i=0; j <= kmax; i++, j = i/100.0 )
				xp[i] = this.culc( j, N-1 );

			init(y, N);
			for (j=0, i=0; j <= kmax; i++, j = i/100.0 )
				yp[i] = this.culc( j, N-1 );

			init(z, N);
			for (j=0, i=0; j <= kmax; i++, j = i/100.0 )
				zp[i] = this.culc( j, N-1 );


			string stWriteText = "";
			// The same j sequence as the sampling loops, so i stays inside the sample arrays.
			for (i=0, j=0; j <= kmax; i++, j = i/100.0 )
			{
				stWriteText += "        ";
				stWriteText += (xp[i]).ToString();
				stWriteText += ", "; 
				stWriteText += (yp[i]).ToString(); 
				stWriteText += ", "; 
				stWriteText += (zp[i]).ToString();
				stWriteText += "\n";
			}
			stKml = stWriteText;

		}
		
		private void init(double[] sp, int spNum)
		{
			double p;

			double[] q;


			int i;

			int n;

			// n is the index of the last control point, so there are n segments with unit spacing.
			n = spNum - 1;


			q = new double[n+1];


			for(i = 0; i <= n; i++)

				this.a[i] = sp[i];


			// Natural spline: the curvature term is zero at both ends.
			this.c[0]= this.c[n]= 0.0;

			// Right-hand side of the tridiagonal system c[i-1] + 4c[i] + c[i+1] = 3(a[i-1] - 2a[i]
			// + a[i+1]). For values 0, 1, 0 this gives c[1] = -6 before solving.
			for(i = 1; i < n; i++)

				this.c[i] = 3.0*(this.a[i-1]-2.0*this.a[i]+this.a[i+1]);


			q[0] = 0.0;

			// Forward elimination: p is the reduced pivot and q keeps its reciprocal for back
			// substitution. For 0, 1, 0: p = 4, so c[1] = -1.5 and q[1] = 0.25.
			for(i = 1; i < n; i++){

				p = 4.0-q[i-1];

				this.c[i] = (this.c[i]-this.c[i-1])/p;

				q[i] = 1.0/p;

			}


			// Back substitution from the second-last point down; c[n] stays 0.
			for(i = n-1; i > 0 ; i--)

				this.c[i] = this.c[i]-this.c[i+1]*q[i];


			this.b[n] = this.d[n] = 0.0;

			// Cubic and linear terms of each segment follow from c. For 0, 1, 0 this gives d[0] =
			// -0.5 and b[0] = 1.5, so the segment reaches a[1] = 1 at dt = 1.
			for(i = 0; i < n; i++){

				this.d[i] = (this.c[i+1]-this.c[i])/3.0;

				this.b[i] = this.a[i+1]-this.a[i]-this.c[i]-this.d[i];

			}

		}

		private double culc(double t, int num)

		{

			int i;

			double dt;


			/* 与えられた引数 t の値に応じて */

			/* 区分を表すインデックス i を決める    */


			i = (int)Math.Floor( t );

			// Clamping keeps t = num on the last segment with dt = 1, which evaluates to the end
			// value. With num = 2, t = 2 uses i = 1.
			if( i < 0 ) i = 0;

			else if( i >= num ) i = num - 1;


			/* Δt = t - t0 を求める */

			dt = t - i;


			/* 与えられた t に対応する z の値を求める  */

			return ( this.a[i] + (this.b[i]+(this.c[i]+this.d[i]*dt)*dt)*dt );


		}
		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: 「楕円」点列データをKMLファイルに書き出す<br/>
		/// Argment[入力] : csGeo : 地図上に描かれた図形<br/>
		/// Arugment[出力]: stKml : KML文字列<br/>
		/// </summary>
		private void EllipsePointVec(HySGeometryEllipse csEllipse, ref string stKml)
		{
			double dSWLat = 0, dSWLon = 0, dNELat = 0, dNELon = 0;
			double dAlt = 0, dTheta = 0;
			double dWidth = 0, dHeight = 0;
			double dX = 0, dY = 0;
			string stWriteText = "";

			dSWLat = csEllipse.GetSWLatitude();
			dSWLon = csEllipse.GetSWLongitude();
			dNELat = csEllipse.GetNELatitude();
			dNELon = csEllipse.GetNELongitude();
			dAlt  = csEllipse.GetAltitude();

			// Semi-axes in degrees: half the longitude span and half the latitude span of the
			// bounds.
			dWidth	= (dNELon-dSWLon)/2;
			dHeight	= (dNELat-dSWLat)/2;

			//Ellipseをラジアン値で変化させて、始点位置から+XよりY以下の節点を算出
			for(int i = 0;i <= 360;i++)
			{
				dTheta += (2*Math.PI)/360.0;
				
				// dY holds the longitude and dX the latitude, and longitude is written first. With
				// lon 0 to 4 and lat 0 to 2, the sample at 90 degrees is lon 2, lat 2.
				dY = dSWLon + dWidth + dWidth*Math.Cos(dTheta);
				dX = dSWLat + dHeight + dHeight*Math.Sin(dTheta);

				stWriteText += "        ";
				stWriteText += (dY).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dX).ToString(); 
				stWriteText += ", "; 
				stWriteText += (dAlt).ToString();
				stWriteText += "\n";
			}
			stKml = stWriteText;
		}
		
		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: カラーの値を文字列形式に変換する<br/>
		/// Argment[入力] : csGeo	: 変換したい図形クラス<br/>
		/// Arugment[出力]: stKml	: KML文字列<br/>
		/// </summary>
		private void ColorToString(HySGeometry csGeo, short sColType, ref string stKml)
		{
			short  sR = 0, sG = 0, sB = 0;
			short sAlfa = 0;
			string   stWriteText = "";

			// KML color order is alpha, blue, green, red, two hex digits each. R=255, G=0, B=0
			// with alpha 128 gives "800000FF". Values must stay in 0 to 255 so each part is
			// exactly two digits for StringToColor's fixed slices.
			if (sColType == 0)
			{
				csGeo.GetLineColor(ref sR, ref sG, ref sB);				//色情報を取得
				sAlfa = csGeo.GetLineTransparency();

				stWriteText += sAlfa.ToString("X2");
				stWriteText += sB.ToString("X2");
				stWriteText += sG.ToString("X2");
				stWriteText += sR.ToString("X2");
			}
			else if (sColType == 1)
			{
				csGeo.GetPolyColor(ref sR, ref sG, ref sB);				//色情報を取得
				sAlfa = csGeo.GetPolyTransparency();

				stWriteText += sAlfa.ToString("X2");
				stWriteText += sB.ToString("X2");
				stWriteText += sG.ToString("X2");
				stWriteText += sR.ToString("X2");
			}
			else
			{
				csGeo.GetSymbolColor(ref sR, ref sG, ref sB);				//色情報を取得
				sAlfa = csGeo.GetSymbolTransparency();

				stWriteText += sAlfa.ToString("X2");
				stWriteText += sB.ToString("X2");
				stWriteText += sG.ToString("X2");
				stWriteText += sR.ToString("X2");
			}

			stKml = stWriteText;
		}


		/// <summary>
		/// Tools::CreateFigureDataFromKmlFile<br/>
		/// 処理概要		: KMLファイルから図形データを作成する<br/>
		/// Argment[入力] : csKmlFile	: KMLファイルのパス<br/>
		/// Arugment[出力]: HySGeoMapFigureData	: 図形オブジェクトの配列<br/>
		/// </summary>
		public HySGeoMapFigureData CreateFigureDataFromKmlFile(HySString csKmlFile)
		{
			HySGeoMapFigureData csFigure = null;
			HySGeometry csGeo = null;
			long ret = 0;
			HySFile	csFile;
			HySString stLine;
			string stKmlFile = "";
			string		 stOneData = "";
			int iStart;
			int iFin;
			bool bCoord = false;

			csFile = new HySFile(csKmlFile);
			stLine = new HySString("");

			csFigure = new HySGeoMapFigureData();

			// An open failure returns null, while a file with no placemarks returns an empty list.
			ret = csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.MK_DIR);
			if (ret != 0) return null;

			// Lines are joined with no separator except inside a coordinates block, where "\n" is
			// added after each line. The flag turns on only after the opening tag's line is added,
			// so the text between the tags starts at the first point and each point ends in "\n".
			while (0 != csFile.ReadText(ref stLine))
			{
				stKmlFile += stLine.ToString();
				if (bCoord == true) stKmlFile += "\n";

				if (stLine.IndexOf("<coordinates>") > -1) bCoord = true;
				if (stLine.IndexOf("</coordinates>") > -1) bCoord = false;
			}
			
			csFile.Close();

			ret = stKmlFile.Length;
			while (ret != 0)
			{
				// The document's own name element comes before the first placemark and is cut away
				// here, so ConvertToClass sees only placemark names.
				iStart = stKmlFile.IndexOf("<Placemark");
				iFin = stKmlFile.IndexOf("</Placemark>");
				if (iStart == -1) break;

				// 12 is the length of "</Placemark>", so the slice runs from the opening tag
				// through the closing tag.
				stOneData = stKmlFile.Substring(iStart, iFin + 12 - iStart);
				csGeo = ConvertToClass(stOneData);

				// Placemarks with an unknown type tag come back null and are skipped.
				if (csGeo != null)
				{
					csFigure.AddLast(csGeo);
				}
				// Removing everything through the closing tag makes the next search find the
				// following placemark.
				stKmlFile = stKmlFile.Remove(0, iFin + 12);
				ret = stKmlFile.Length;
			}
			return csFigure;
		}
		//図形のデータを図形クラスに変換
		private HySGeometry ConvertToClass(string oneData)
		{
			HySGeometry csGeo = null;
			int iStart = 0;
			int iFin = 0;
			string		 stType = "";

			iStart = oneData.IndexOf("<name>");
			iFin = oneData.IndexOf("</name>");
			// The first name element of a placemark is the type tag written by the export; 6 is
			// the length of "<name>".
			stType = oneData.Substring(iStart + 6, iFin - (iStart + 6));

			if (stType == "Nm_LINE")
			{
				csGeo = new HySGeometryLine();
				PolyLineToGeoClass(csGeo, oneData);
			}
			else if (stType == "Nm_POLYLINE")
			{
				csGeo = new HySGeometryPolyLine();
				PolyLineToGeoClass(csGeo, oneData);
			}
			else if (stType == "Nm_SPLINE")
			{
				csGeo = new HySGeometrySpline();
				PolyLineToGeoClass(csGeo, oneData);
			}
			else if (stType == "Nm_POLYGON")
			{
				csGeo = new HySGeometryPolygon();
				PolygonToGeoClass(csGeo, oneData);
			}
			else if (stType == "Nm_RECT")
			{
				csGeo = new HySGeometryRectangle();
				PolygonToGeoClass(csGeo, oneData);
			}
			else if (stType == "Nm_ELLIPSE")
			{
				csGeo = new HySGeometryEllipse();
				PolygonToGeoClass(csGeo, oneData);
			}
			else if (stType == "Nm_TEXT")
			{
				csGeo = new HySGeometryText();
				TextToGeoClass(csGeo, oneData);
			}
			else if (stType == "Nm_SYMBOL")
			{
				csGeo = new HySGeometrySymbol();
				SymbolToGeoClass(csGeo, oneData);
			}
			else return null;

			return csGeo;
		}
		//ポリラインのKML文字列からオブジェクトに変換
		private void PolyLineToGeoClass(HySGeometry csGeo, string oneData)
		{
			int iStart = 0;
			int iFin = 0;
			string stValue = "";
			string	stStrValue = "";
			short sR = 0, sG = 0, sB = 0;
			short sAlfa = 0;

			// The ID runs from 17 characters past the tag start (16 characters of tag text plus
			// the quote) to the first '">'.
			iStart = oneData.IndexOf("<Placemark id = ");
			iFin = oneData.IndexOf("\">");
			stValue = oneData.Substring(iStart + 17, iFin - (iStart + 17));
			csGeo.SetID(new HySID(stValue));

			// The first color element is the line color in both polyline and polygon placemarks.
			iStart = oneData.IndexOf("<color>");
			iFin = oneData.IndexOf("</color>");
			stStrValue = oneData.Substring(iStart + 7, iFin - (iStart + 7));
			StringToColor(stStrValue, ref sR, ref sG, ref sB, ref sAlfa);
			csGeo.SetLineColor(sR, sG, sB);
			csGeo.SetLineTransparency(sAlfa);

			iStart = oneData.IndexOf("<width>");
			iFin = oneData.IndexOf("</width>");
			stValue = oneData.Substring(iStart + 7, iFin - (iStart + 7));
			csGeo.SetLineWidth(short.Parse(stValue));

			// Missing altitude elements leave the object's defaults in place; see GetAltitudeMode.
			GetAltitudeMode(ref csGeo, oneData);
			iStart = oneData.IndexOf("<coordinates>");
			iFin = oneData.IndexOf("</coordinates>");
			// 13 is the length of "<coordinates>"; the text taken has one point per "\n"-ended
			// line.
			stValue = oneData.Substring(iStart + 13, iFin - (iStart + 13));
			SetCoordinates(csGeo, stValue);
		
		}
		//ポリゴンのKML文字列からオブジェクトに変換
		private void PolygonToGeoClass(HySGeometry csGeo, string oneData)
		{
			int iStart = 0;
			int iFin = 0;
			string stValue = "";
			string	stStrValue = "";
			short sR = 0, sG = 0, sB = 0;
			short sAlfa = 0;
			HySGeometry.FillStyle fillStyle = HySGeometry.FillStyle.FILL;


			// Reuses the polyline parse for the ID, line color, width, altitude and points, then
			// reads the fill parts below.
			PolyLineToGeoClass(csGeo, oneData);

			iStart = oneData.IndexOf("<color>");
			iFin = oneData.IndexOf("</color>");

			// The search restarts after the first "</color>" to reach the second color element,
			// which is the fill color.
			iStart = oneData.IndexOf("<color>", iFin);
			iFin = oneData.IndexOf("</color>", iStart);

			stStrValue = oneData.Substring(iStart + 7, iFin - (iStart + 7));
			StringToColor(stStrValue, ref sR, ref sG, ref sB, ref sAlfa);
			csGeo.SetPolyColor(sR, sG, sB);
			csGeo.SetPolyTransparency(sAlfa);

			iStart = oneData.IndexOf("<fill>");
			iFin = oneData.IndexOf("</fill>");
			stValue = oneData.Substring(iStart + 6, iFin - (iStart + 6));
			// Any value other than "2" keeps the default FILL.
			if (stValue == "2") fillStyle = HySGeometry.FillStyle.BLANK;
			csGeo.SetFillStyle(fillStyle);

		}
		//文字のKML文字列からオブジェクトに変換
		private void TextToGeoClass(HySGeometry csGeo, string oneData)
		{
			int iStart = 0;
			int iFin = 0;
			string stValue = "";
			string		 stStrValue = "";
			short sR = 0, sG = 0, sB = 0;
			short sAlfa = 0;
			HySString csString = null;

			iStart = oneData.IndexOf("<Placemark id = ");
			iFin = oneData.IndexOf("\">");
			stValue = oneData.Substring(iStart + 17, iFin - (iStart + 17));
			csGeo.SetID(new HySID(stValue));

			// The label color is the only color in a text placemark, and it is stored back as the
			// line color, matching the export.
			iStart = oneData.IndexOf("<color>");
			iFin = oneData.IndexOf("</color>");
			stStrValue = oneData.Substring(iStart + 7, iFin - (iStart + 7));
			StringToColor(stStrValue, ref sR, ref sG, ref sB, ref sAlfa);
			csGeo.SetLineColor(sR, sG, sB);
			csGeo.SetLineTransparency(sAlfa);

			iStart = oneData.IndexOf("<name>");
			iFin = oneData.IndexOf("</name>");
			// Searching from the end of the first name element skips the Nm_TEXT tag and finds the
			// element holding the text.
			iStart = oneData.IndexOf("<name>", iFin);
			iFin = oneData.IndexOf("</name>", iStart);
			stStrValue = oneData.Substring(iStart + 6, iFin - (iStart + 6));
			// HtmlDecode turns the entities written by SecurityElement.Escape back into
			// characters.
			csString = new HySString(System.Net.WebUtility.HtmlDecode(stStrValue));
			((HySGeometryText)csGeo).SetString(csString);
	

			iStart = oneData.IndexOf("<coordinates>");
			iFin = oneData.IndexOf("</coordinates>");
			stValue = oneData.Substring(iStart + 13, iFin - (iStart + 13));
			SetCoordinates(csGeo, stValue);
		
		}
		//シンボルのKML文字列からオブジェクトに変換
		private void SymbolToGeoClass(HySGeometry csGeo, string oneData)
		{
			int iStart = 0;
			int iFin = 0;
			string stValue = "";
			string		 stStrValue = "";
			short sR = 0, sG = 0, sB = 0;
			short sAlfa = 0;
			HySObjectKind csSymKind = null;

			iStart = oneData.IndexOf("<Placemark id = ");
			iFin = oneData.IndexOf("\">");
			stValue = oneData.Substring(iStart + 17, iFin - (iStart + 17));
			csGeo.SetID(new HySID(stValue));

			// In a symbol placemark the only color element is the icon color.
			iStart = oneData.IndexOf("<color>");
			iFin = oneData.IndexOf("</color>");
			stStrValue = oneData.Substring(iStart + 7, iFin - (iStart + 7));
			StringToColor(stStrValue, ref sR, ref sG, ref sB, ref sAlfa);
			((HySGeometrySymbol)csGeo).SetSymbolColor(sR, sG, sB);
			((HySGeometrySymbol)csGeo).SetSymbolTransparency(sAlfa);

			iStart = oneData.IndexOf("<href>");
			iFin = oneData.IndexOf("</href>");
			stValue = oneData.Substring(iStart + 6, iFin - (iStart + 6));
			// The indentation is trimmed because the writer indents the href path on its own line.
			// The result is then matched against the stored symbol file paths to recover the
			// symbol kind.
			stValue = stValue.Trim();

			// When two kinds share one path, the first key found in Hashtable enumeration order
			// wins, and that order is not defined. An href that is not in the table gives a
			// default kind.
			if(m_csSymTable.ContainsValue(stValue)==true)
			{
				foreach(string s in m_csSymTable.Keys)
				{
					if(stValue == (string)m_csSymTable[s])
					{
						csSymKind = new HySObjectKind(s);
						break;
					}
				}
			}
			else
			{
				csSymKind = new HySObjectKind();
			}

			((HySGeometrySymbol)csGeo).SetSymbolKind(csSymKind);
	

			iStart = oneData.IndexOf("<coordinates>");
			iFin = oneData.IndexOf("</coordinates>");
			stValue = oneData.Substring(iStart + 13, iFin - (iStart + 13));
			SetCoordinates(csGeo, stValue);
		
		}
		//文字列から色に変換
		private void StringToColor(
			string sColor, 
			ref short sR, ref short sG, 
			ref short sB, ref short sA)
		{
			string stValue = "";

			// Fixed slices in aabbggrr order: "800000FF" gives A=128, B=0, G=0, R=255. The string
			// needs at least 8 hex characters.
			stValue = sColor.Substring(0, 2);
			sA = (short)Convert.ToInt32(stValue, 16);
			stValue = sColor.Substring(2, 2);
			sB = (short)Convert.ToInt32(stValue, 16);
			stValue = sColor.Substring(4, 2);
			sG = (short)Convert.ToInt32(stValue, 16);
			stValue = sColor.Substring(6, 2);
			sR = (short)Convert.ToInt32(stValue, 16);
		}

		/// <summary>
		/// Tools::GetAltitudeMode<br/>
		/// 処理概要		: 高度モードを図形オブジェクトに書き出す<br/>
		/// Argment[入力] : なし<br/>
		/// Arugment[出力]: csGeo	: 変換した図形クラス<br/>
		/// </summary>
		private void GetAltitudeMode(ref HySGeometry csGeo, string oneData)
		{
			int iStart = 0;
			int iFin = 0;
			string stValue = "";
			bool bOn = false;
			HySGeometry.AltMode alMode = HySGeometry.AltMode.ABSOLUTE;

			iStart = oneData.IndexOf("<extrude>");
			iFin = oneData.IndexOf("</extrude>");
			// The three elements are read in order, and a missing one stops the method, leaving it
			// and the later ones at the object's defaults.
			if (iStart == -1) return;
			stValue = oneData.Substring(iStart + 9, iFin - (iStart + 9));
			if (stValue == "1") bOn = true;
			csGeo.SetExtrudeMode(bOn);
			bOn = false;

			iStart = oneData.IndexOf("<tessellate>");
			iFin = oneData.IndexOf("</tessellate>");
			if (iStart == -1) return;
			stValue = oneData.Substring(iStart + 12, iFin - (iStart + 12));
			if (stValue == "1") bOn = true;
			csGeo.SetTessellateMode(bOn);

			iStart = oneData.IndexOf("<altitudeMode>");
			iFin = oneData.IndexOf("</altitudeMode>");
			if (iStart == -1) return;
			stValue = oneData.Substring(iStart + 14, iFin - (iStart + 14));
			// Unrecognized text falls back to ABSOLUTE.
			if (stValue == "clampToGround") alMode = HySGeometry.AltMode.CLAMP_TO_GND;
			if (stValue == "relativeToGround") alMode = HySGeometry.AltMode.RELATIVE_GND;
			csGeo.SetAltMode(alMode);

		}
		/// <summary>
		/// Tools::SetGeoPoint<br/>
		/// 処理概要		: 座標文字列を図形オブジェクトに設定する<br/>
		/// Argment[入力] : oneData	: 座標文字列<br/>
		/// Arugment[出力]: csGeo	: 変換した図形クラス<br/>
		/// </summary>
		private void SetCoordinates(HySGeometry csGeo, string oneData)
		{
			int iStart = 0;
			int iFin = 0;
			long i = 0;
			string stValue = "";
			char[] comma = { ',' };
			string[] tkn = null;
			double x = 0, y = 0, z = 0;
			double dSWLat = 90, dSWLon = 180;
			double dNELat = -90, dNELon = -180;
			HySGeoPoint csGeoPos = null;

			// Each point is one line ending in "\n"; text after the last "\n" is ignored.
			iFin = oneData.IndexOf("\n");
			while (iFin > -1)
			{
				stValue = oneData.Substring(iStart, iFin);
				tkn = stValue.Split(comma);

				x = double.Parse(tkn[0]);
				y = double.Parse(tkn[1]);
				z = double.Parse(tkn[2]);
				// Tokens come in KML order (longitude, latitude, altitude) and are passed as (y,
				// x, z).
				csGeoPos = new HySGeoPoint(y, x, z);

				if (csGeo is HySGeometryLine)
				{
					// Point 0 becomes the start and point 1 the end, after which the rest is
					// ignored.
					if (i == 1)
					{
						((HySGeometryLine)csGeo).SetEndPoint(csGeoPos);
						return;
					}
					((HySGeometryLine)csGeo).SetStartPoint(csGeoPos);
				}

				// Text and symbol keep only the first point.
				if (csGeo is HySGeometryText)
				{
					((HySGeometryText)csGeo).SetPosition(csGeoPos);
					return;
				}

				if (csGeo is HySGeometrySymbol)
				{
					((HySGeometrySymbol)csGeo).SetPosition(csGeoPos);
					return;
				}

				if (csGeo is HySGeometryPolyLine)
				{
					((HySGeometryPolyLine)csGeo).AddPoint(csGeoPos);
				}

				// The last point of a polygon repeats its first one to close the ring.
				if (csGeo is HySGeometryPolygon && oneData.IndexOf("\n", iFin + 1) > -1)
				{
					((HySGeometryPolygon)csGeo).AddPoint(csGeoPos);
				}

				// The writer samples 100 points per segment, so every 100th point is a control point.
				if (csGeo is HySGeometrySpline && i % 100 == 0)
				{
					((HySGeometrySpline)csGeo).AddPoint(csGeoPos);
				}

				if (csGeo is HySGeometryRectangle)
				{
					// Point 0 gives SW and the altitude and point 2 gives NE; the other corners
					// are ignored.
					if (i == 0)
					{
						((HySGeometryRectangle)csGeo).SetSWLatitude(y);
						((HySGeometryRectangle)csGeo).SetSWLongitude(x);
						((HySGeometryRectangle)csGeo).SetAltitude(z);
					}
					if (i == 2)
					{
						((HySGeometryRectangle)csGeo).SetNELatitude(y);
						((HySGeometryRectangle)csGeo).SetNELongitude(x);
						return;
					}
				}

				if (csGeo is HySGeometryEllipse)
				{
					// The ellipse bounds are rebuilt as the min/max of the sampled outline. They
					// start from 90 and 180 for SW and from -90 and -180 for NE.
					if (y < dSWLat)
					{
						dSWLat = y;
						((HySGeometryEllipse)csGeo).SetSWLatitude(dSWLat);
					}
					if (x < dSWLon)
					{
						dSWLon = x;
						((HySGeometryEllipse)csGeo).SetSWLongitude(dSWLon);
					}
					if (y > dNELat)
					{
						dNELat = y;
						((HySGeometryEllipse)csGeo).SetNELatitude(dNELat);
					}
					if (x > dNELon)
					{
						dNELon = x;
						((HySGeometryEllipse)csGeo).SetNELongitude(dNELon);
					}
				}
				// The consumed line is cut off, so each search starts at the next point.
				oneData = oneData.Remove(0, iFin + 1);
				iFin = oneData.IndexOf("\n");

				i++;
			}
		}




		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: Dim2MeshからKMLファイルを作成する<br/>
		/// Argment[入力] : csDim2Mesh : Dim2MeshSerialDataオブジェクト<br/>
		///            outPath  : 出力先ファイルパス<br/>
		/// Argment[出力] :出力結果<br/>
		/// </summary>
		public void CreateKmlFileFromDim2Mesh(
			HySGeoDim2MeshSerialData csDim2Mesh, 
			HySString outPath)

		{
			double	dSWLat = 0.0, dSWLon = 0.0, dNELat = 0.0, dNELon = 0.0;
			double csAltRange = 0.0;
			double dSWAlt = 0.0;

			long lLat, lLon;

			double dDeltaLat, dDeltaLon;

			double dMeshLat, dMeshLon;
			short sAlpha = 255;

			double key=0.0;
			double[] dData = null;
			string stCol;
			long lCount;
			int index;

			HySTime csTime;
			string stTime="";

			HySString stOutPath;
			HySGeoMapFigureData csFigData;
			HySGeometryRectangle csRect;
			HySGeoDim2MeshData csMeshData;
			HySCellData[,] csCellData;



			//始点と終点、次元数を取得
			csDim2Mesh.GetLocation(ref dSWLat, ref dSWLon, ref dNELat, ref dNELon);
			csDim2Mesh.GetAltitude(ref dSWAlt, ref csAltRange);
			lLat = csDim2Mesh.GetLatDimension();
			lLon = csDim2Mesh.GetLonDimension();
			csDim2Mesh.GetAltDimension();
			
			//＋方向の1ピッチ長さを計算
			dDeltaLon = (dNELon-dSWLon)/lLon;
			dDeltaLat = (dNELat-dSWLat)/lLat;

			lCount = csDim2Mesh.GetCount() ;
			csDim2Mesh.SetCursorFirst();
			stOutPath = new HySString();
			// One KML file is written per mesh record, named after that record's last time.
			for (int j=0;j<lCount;j++)
			{
				// The path is reset from the original for each record so that time suffixes do not
				// pile up.
				stOutPath.SetString(outPath);

				csMeshData = (HySGeoDim2MeshData)csDim2Mesh.GetCursorData();	
				csCellData = csMeshData.GetMeshData();
				csFigData = new HySGeoMapFigureData();


				dMeshLon = dSWLon;
				dMeshLat = dSWLat;
				// k walks latitude rows and i walks longitude columns; the cell array is indexed
				// [lon, lat].
				for (int k = 0; k < lLat; k++)
				{
					for (int i = 0; i < lLon; i++)
					{
						csRect = new HySGeometryRectangle(); 
						csRect.SetSWLatitude(dMeshLat);
						csRect.SetSWLongitude(dMeshLon);
						csRect.SetNELatitude(dMeshLat+dDeltaLat);
						csRect.SetNELongitude(dMeshLon+dDeltaLon);

						//指定したメッシュ属性番号の値を抽出する
						dData = csCellData[i,k].m_dData;
						sAlpha = 255;
						// Keys are scanned in file order and the first key not below the value
						// picks the alpha. With 10.0 mapped to "64" and 20.0 to "128", a value of
						// 15 gets alpha 128. A negative value gets alpha 0, but only if the table
						// has at least one entry.
						for(int index2=0; index2<m_csColTable.Count; index2++)
						{
							key = m_lColKey[index2];
							// A cell that matches no key stays opaque.
							if (dData[0] < 0)
							{
								sAlpha = 0;
								break;	
							}
							if(key >= dData[0])
							{
								stCol = key.ToString("0.0");
								stCol = (string)m_csColTable[stCol];
								if (stCol == null)
								{
									break;
								}
								sAlpha = short.Parse(stCol);
								break;
							}
						}
					
						// Every cell is red with a black outline; only the fill transparency
						// carries the value, and CreateDim2MeshFromKmlFile reads it back from the
						// PolyStyle color.
						csRect.SetLineColor(0,0,0);
						csRect.SetPolyColor(255,0,0);
						csRect.SetPolyTransparency(sAlpha);
						csRect.SetFillStyle(HySGeometry.FillStyle.FILL);
						csRect.SetLineWidth(1);

						csFigData.AddLast(csRect);
						csRect = null;

						dMeshLon += dDeltaLon;
					}
					dMeshLat += dDeltaLat;
					dMeshLon = dSWLon;
				}

				//出力ファイル名取得
				index = stOutPath.ToString().LastIndexOf(".");
				csTime = csMeshData.GetLastTime();
				stTime = "_";
				stTime += HySCalendar.ToString(csTime, HySCalendar.FORMAT.lSW_DAY);
				stTime = stTime.Replace( ':' , '-');

				if (index >= 0)
				{
					stOutPath = stOutPath.Insert(index, stTime);
				}
				else
				{
					stOutPath = stOutPath.Insert(stOutPath.GetLength(), stTime);
				}
				// Each record's file is deleted and rewritten by this call; a grid with zero cells
				// makes it return -1 and no file is written.
				CreateKmlFileFromFigureData(csFigData, stOutPath);

				csDim2Mesh.MoveCursorNext();
			
			}
		}


		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: KMLファイルからDim2Meshを作成する<br/>
		/// Argment[入力] : csKmlFile : KMLファイルのパス<br/>
		/// Argment[出力] :出力結果<br/>
		/// </summary>
		public HySGeoDim2MeshSerialData CreateDim2MeshFromKmlFile(
			HySString csKmlFile)

		{
			HySGeoDim2MeshSerialData csOutData = null;

			HySGeoDim2MeshData csMeshData = null;
			HySCellData[,] csCellData = null;
			
			long ret = 0;
			bool bCoord = false;
			bool bColor = false;
			bool bHit = false;

			HySFile	csFile = null;
			HySString stLine;
			string stWorkFile = "";
			int iIndex;
			short sAlpha = 255;
			
			double keyNext=0.0;
			double key=0.0;
			string stMin = null;
			string stMax = null;
			short sMin = 0;
			short  sMax = 0;

			csFile = new HySFile(csKmlFile);
			stLine = new HySString("");
			// SetLocation adds into these fields, so they are reset before each import.
			m_dSWLatitude = 90; m_dSWLongitude = 180; m_dNELatitude = -90; m_dNELongitude = -180;
			m_lLatDim = 0; m_lLonDim = 0;

			ret = csFile.Open(HySFile.OPEN_MODE.OPEN, HySFile.READ_WRITE_MODE.READ, HySFile.DIRECTORY_MODE.MK_DIR);
			if (ret != 0) return null;

			while (0 != csFile.ReadText(ref stLine))
			{
				//変数のパースと格納
				if (stLine.IndexOf("</coordinates>") > -1)
				{
					bCoord = false;
					SetLocation(stWorkFile);
					stWorkFile = "";
				}
				if (bCoord == true)
				{
					stWorkFile=stWorkFile+ stLine.ToString()+ "\n";
				}
				if (stLine.IndexOf("<coordinates>") > -1)
				{
					bCoord = true;
				}
				// The flag is set by a PolyStyle line, so this branch parses the line after it,
				// the fill color element.
				if (bColor == true)
				{
					stWorkFile = stLine.ToString();
					iIndex = stWorkFile.IndexOf(">");
					// The two characters after the first '>' are the alpha:
					// "<color>800000FF</color>" gives "80", which is 128.
					stWorkFile = stWorkFile.Substring(iIndex+1,2);
				
					//"16進数"で打ち込んだ文字列をshort型の値に変換する
					sAlpha = Int16.Parse(stWorkFile,System.Globalization.NumberStyles.HexNumber);

					//対応属性値の特定
					for(int i=0; i < m_csColTable.Count-1; i++)
					{
						key = m_lColKey[i];
						stMin = key.ToString("0.0");
						stMin = (string)m_csColTable[stMin];	
						//Key値は等間隔を想定
						keyNext = m_lColKey[i+1];	
						stMax = keyNext.ToString("0.0");
						stMax = (string)m_csColTable[stMax];	
										
						if((stMin == null) ||(stMax == null) )
						{
							break;
						}
						sMin = Int16.Parse(stMin);
						sMax = Int16.Parse(stMax);
						if(sMin <= sAlpha && sAlpha < sMax )
						{
							bHit = true;
							break;
						}
					}
					if(bHit == false)
					{
						key = keyNext;	
					}
					bColor = false;
					bHit = false;
					stWorkFile = "";
				}
				if (stLine.IndexOf("<PolyStyle>") > -1)
				{			
					bColor = true;
				}
			}
			csFile.Close();
			
			csOutData = new HySGeoDim2MeshSerialData(csKmlFile);
			csOutData.SetLocation(m_dSWLatitude, m_dSWLongitude, m_dNELatitude, m_dNELongitude);
			// A 10 by 10 grid lists 11 distinct rising latitudes and longitudes, so the counters
			// reach 11 and the dimensions are set to 10.
			csOutData.SetLatDimension(m_lLatDim-1);
			csOutData.SetLonDimension(m_lLonDim-1);
		    csMeshData = (HySGeoDim2MeshData)csOutData.CreateNewRecord();	
			csCellData = csMeshData.GetMeshData();
			// The counters count grid lines, one more than cells. The single recovered value, the
			// last cell's, is stored in the last cell.
			csCellData[m_lLonDim-2,m_lLatDim-2].m_dData[0] = key;
		
			return csOutData;
		}
		private void SetLocation(string oneData)
		{
			int iStart = 0;
			int iFin = 0;
			string stValue = "";
			char[] comma = { ',' };
			string[] tkn = null;
			double x = 0, y = 0, z = 0;

			// Same line splitting as SetCoordinates, but the bounds and counters go into the
			// shared fields across all placemarks.
			iFin = oneData.IndexOf("\n");
			while (iFin > -1)
			{
				stValue = oneData.Substring(iStart, iFin);
				tkn = stValue.Split(comma);

				x = double.Parse(tkn[0]);
				y = double.Parse(tkn[1]);
				z = double.Parse(tkn[2]);

				// The bounds start at SW 90/180 and NE -90/-180. The dimension counters advance
				// only when a new maximum appears, which works for ascending grids.
				if (y < m_dSWLatitude)
				{
					m_dSWLatitude = y;
				}
				if (x < m_dSWLongitude)
				{
					m_dSWLongitude = x;
				}
				if (y > m_dNELatitude)
				{
					m_dNELatitude = y;
					m_lLatDim++;
				}
				if (x > m_dNELongitude)
				{
					m_dNELongitude = x;
					m_lLonDim++;
				}
				oneData = oneData.Remove(0, iFin + 1);
				iFin = oneData.IndexOf("\n");
			}
		}

		/// <summary>
		/// Tools::CreateKmlFile<br/>
		/// 処理概要		: Dim3MeshからKMLファイルを作成する<br/>
		/// Argment[入力] : csDim3Mesh : Dim3MeshSerialDataオブジェクト<br/>
		///            outPath  : 出力先ファイルパス<br/>
		/// Argment[出力] :出力結果<br/>
		/// </summary>
		public void CreateKmlFileFromDim3Mesh(HySGeoDim3MeshSerialData csDim3Mesh, HySString outPath)
		{
		}
		public HySGeoDim3MeshSerialData CreateDim3MeshFromKmlFile(HySString csKmlFile)
		{
			HySGeoDim3MeshSerialData csOutData = null;

			csOutData = new HySGeoDim3MeshSerialData(csKmlFile);
			return csOutData;

		}


	}
}
