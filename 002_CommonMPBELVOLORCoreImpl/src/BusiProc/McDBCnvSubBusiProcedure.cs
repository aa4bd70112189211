/*
 * Saves the simulation data containers carried by a database-conversion event as project files
 * under the data home directory. It then reports the outcome to the project viewer. EventCallback
 * acts only on the common-database command with the project-convert sub-event and passes that
 * event to ProjectOut. ProjectOut walks the event's linked list, calls SaveProject for each entry
 * and copies every saved entry into a new list that goes back with the reply. SaveProject makes
 * sure a group name exists, builds the group's folder tree through MakeProjectGroupFolder and
 * picks a file name, falling back twice when the first name cannot be used. The reply goes out
 * through the business procedure given to the constructor, so that reference must be set before
 * any event arrives.
 */
using System;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.CoreImpl.Data.ProjectCtl;
using CommonMP.HYSSOP.Interface.HSTools;
using CommonMP.BELVOLOR.Interface;

namespace CommonMP.BELVOLOR.CoreImpl.BusiProc
{
	/// <summary>
	/// データベースイベントの処理クラス
	/// </summary>
	public class McDBCnvSubBusiProcedure : HySRoot
	{
		/// <summary>
		/// データベースサブプロシージャクラスのコンストラクタ
		/// </summary>
		/// <param name="csBusiProcedure">業務プロシージャ</param>
		public McDBCnvSubBusiProcedure( McBusiProcedure csBusiProcedure )
		{
			//==========================
			// ローカル参照設定
			//==========================
			m_csBusiProcedure = csBusiProcedure;

			return;
		}
		/// <summary>
		/// データベースイベント受信でﾌﾟﾛｼﾞｪｸﾄの保存を行う
		/// </summary>
		public bool EventCallback( HySSysEvent csEvent )
		{
			// sw starts true, so any event other than the convert pair is reported as handled
			// without doing anything; only the convert path can turn it false.
			bool			sw = true;
			HySEventObject	csEventObj;
			long			lEventNo;
			long			lSubEventNo;


			//==========================
			// イベント情報収集
			//==========================
			csEventObj = (HySEventObject)csEvent;
			lEventNo = csEventObj.GetEventNo();
			lSubEventNo = csEventObj.GetSubEventNo();

			//==========================
			//プロジェクト情報変換
			//==========================
			if	(	( lEventNo == HySEventObject.CMND_DB_COMMON )
					&&( lSubEventNo == McDefine.HYM_PRJDATA_CONVERT_SET_ID )
				)
			{
				// False from ProjectOut means at least one entry was not saved or the reply could
				// not be sent.
				sw = ProjectOut( csEvent );
			}

			return( sw );
		}
		/// <summary>
		/// プロシージャへイベント送信
		/// </summary>
		/// <param name="csEvent">イベント情報</param>
		/// <returns>True:受信OK/False:受信NG</returns>
		public bool PutEvent( HySSysEvent csEvent )
		{
			bool		sw = false;


			//==========================
			// イベント送信
			//==========================
			sw = m_csBusiProcedure.PutEvent( csEvent );


			// The owning procedure's acceptance result is passed straight back to the caller.
			return( sw );
		}
		/// <summary>
		/// プロジェクトアウト処理
		/// </summary>
		protected bool ProjectOut( HySSysEvent csEvent )
		{
			// sw stays true only if every entry is non-null and saved; one failure does not stop
			// the loop, so the remaining entries are still attempted.
			bool							sw = true;
			HySEventObject					csEventObj;		// イベント
			HySDataLinkedList				csSrcContainer;
			HySDataLinkedList				csDstContainer;
			HySSimulationDataContainer		csDataContainer;


			//==========================
			// プロジェクト情報を取得
			//==========================
			csEventObj = (HySEventObject)csEvent;
			csSrcContainer = (HySDataLinkedList)csEventObj.GetData();

			//==========================
			// 情報を保存
			//==========================
			csDstContainer = new HySDataLinkedList();
			// Placing the cursor at the head makes the count-bounded loop read each entry exactly
			// once, using GetCursorData and then MoveCursorNext on each pass.
			csSrcContainer.SetCursorFirst();
			for	( int i = 0; i < csSrcContainer.GetCount(); i++ )
			{
				//==========================
				// シミュレーションコンテナからプロジェクト情報コンテナ抽出
				//==========================
				csDataContainer = (HySSimulationDataContainer)csSrcContainer.GetCursorData();
				// A null entry counts as a failure, but the cursor still advances below so the
				// loop stays aligned with the count.
				if	( csDataContainer != null )
				{
					//==========================
					// プロジェクトを出力
					//==========================
					if	( SaveProject( csDataContainer ) == true )
					{
						csDstContainer.AddLast( csDataContainer );
					}
					else
					{
						sw = false;
					}
				}
				else
				{
					sw = false;
				}
				csSrcContainer.MoveCursorNext();
			}

			//==========================
			// 処理結果をプロジェクトGUIへ返す
			//==========================
			csEventObj.SetTo( HySSysEvent.OBJID_VIEWER );
			csEventObj.SetToSimKind( McDefine.SIMULATOR_KIND );
			// OK is reported only when every source entry reached the destination list. For
			// example, three entries with one failure give 3 versus 2, which is NG; an empty list
			// gives 0 equals 0, which is OK.
			if	( csSrcContainer.GetCount() == csDstContainer.GetCount() )
			{
				csEventObj.SetEventNo( HySEventObject.NOTICE_DB_OK );
			}
			else
			{
				csEventObj.SetEventNo( HySEventObject.NOTICE_DB_NG );
			}

			csEventObj.SetSubEventNo( McDefine.HYM_PRJDATA_IMPORT );
			csEventObj.SetSubData( csDstContainer );
			// A failed send overrides sw and returns false even when every save succeeded.
			if	( PutEvent( csEventObj ) == false )
			{
				HySLog.LogOut( HySLog.ONLINE, "PrjectOut","イベント送信失敗(正常異常報告：プロジェクトインポート) " );

				return( false );
			}

			return( sw );
		}
		/// <summary>
		/// プロジェクトの保存
		/// </summary>
		protected bool SaveProject
		(
			HySSimulationDataContainer	csContainer	// シミュレーションﾃﾞｰﾀ
		)
		{
			// sw stays false unless one of the two DataWrite calls returns true.
			bool					sw = false;

			HySFile					csFile;
			string					projectFile;		// プロジェクトファイルパス
			string					name;
			HySString				newName;

			McProjectInfData		prjInfData;


			// The container must hold a McProjectInfData under the project-info key, because the
			// calls below use the result without a null check.
			prjInfData = csContainer.GetData( McDefine.HYM_DATA_PROJECT_INFO ) as McProjectInfData;

			//============================================
			//プロジェクトグループ名を持っていない場合処理
			//============================================
			if( prjInfData.GetProjectGroupName() == null )
			{
				// This changes the project info inside the container itself, so the written file
				// records CNV_DIR as its group.
				prjInfData.SetProjectGroupName( new HySString( CNV_DIR ) );
			}

			//プロジェクトグループのフォルダを生成する。
			MakeProjectGroupFolder(prjInfData);

			//------------------------
			//プロジェクト格納ﾌｧｲﾙ名の生成
			//------------------------
			//格納ﾌｧｲﾙ名=保存先/プロジェクトグループ名/プロジェクト名.cmprj

			//プロジェクト名を取得し格納
			name = prjInfData.GetProjectName().ToString();
			// The path is home, group and name joined by backslashes. For example, home D:\data,
			// group CmpProject.Ver1.0 and name River give D:\data\CmpProject.Ver1.0\River.cmprj.
			projectFile = HySEnvInf.GetDataHomeDirectory().ToString() + "\\" + prjInfData.GetProjectGroupName().ToString() + "\\" + name +  ".cmprj";

			//これから保存するﾌｧｲﾙが既に保存されているかﾁｪｯｸし存在する場合ﾌｧｲﾙ名を変更する
			csFile = new HySFile( projectFile );
			// On a name clash the name becomes name_ID; River with ID 7 gives River_7.cmprj. The
			// new name is stored in the project info before writing, so the file name and its
			// content agree.
			if	( csFile.Exist() == true)
			{
				//ﾌﾟﾛｼﾞｪｸﾄ名＋"_"＋ﾌﾟﾛｼﾞｪｸﾄIDに変更
				newName = new HySString( name + "_" + prjInfData.GetProjectID().ToString() );

				//ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ名の生成
				projectFile = HySEnvInf.GetDataHomeDirectory().ToString() + "\\" + prjInfData.GetProjectGroupName().ToString() + "\\" + newName.ToString() +  ".cmprj";

				//両ﾌﾟﾛｼﾞｪｸﾄﾃﾞｰﾀへ変更後の名称を設定する。
				prjInfData.SetProjectName( newName );

				HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "同名のﾌｧｲﾙが存在するため、ﾌｧｲﾙ名にﾌﾟﾛｼﾞｪｸﾄIDを付与します。" );

				csFile = new HySFile( projectFile );
			}

			//ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙの書き込み
			if	( csFile.Open( HySFile.OPEN_MODE.NEW, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE ) == HySErrCode.NO_ERR )
			{
				//------------------------
				// 書き込み
				//------------------------
				try	
				{
					//------------------------
					// ファイル書き込み
					//------------------------
					if	( csFile.DataWrite( csContainer ) == true )
					{
						HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌﾟﾛｼﾞｪｸﾄを保存しました。 ﾌﾟﾛｼﾞｪｸﾄ名[" + prjInfData.GetProjectName().ToString() + "] ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ名[" + projectFile + "]" );

						//------------------------
						// ファイル書き込み成功
						//------------------------
						sw = true;
					}
					else
					{
						//------------------------
						// ファイル書き込み失敗
						//------------------------
						HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ書き込みに失敗しました：ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ名[" + projectFile + "]" );
					}
				}
				catch( Exception e )
				{
					HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ書き込みに時に例外を検出しました：ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ名[" + projectFile + "] 例外メッセージ=" + e.Message );
				}
				// Close runs whether the write succeeded, returned false or threw an exception
				// caught above.
				csFile.Close();
			}
			else
			{
				// This second fallback uses the ID alone, for example 7.cmprj, and also sets the
				// project name to the ID string so the saved data matches the file.
				projectFile = HySEnvInf.GetDataHomeDirectory().ToString() + "\\" + prjInfData.GetProjectGroupName().ToString() + "\\" + prjInfData.GetProjectID().ToString() +  ".cmprj";

				//両ﾌﾟﾛｼﾞｪｸﾄﾃﾞｰﾀへ変更後の名称を設定する。
				prjInfData.SetProjectName( new HySString( prjInfData.GetProjectID().ToString() ) );

				HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌｧｲﾙが生成できないので名称を自動的に変更します : 新ﾌｧｲﾙ名[" + projectFile + "]" );

				csFile = new HySFile( projectFile );

				if	( csFile.Open( HySFile.OPEN_MODE.NEW, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE ) == HySErrCode.NO_ERR )
				{
					//------------------------
					// 書き込み
					//------------------------
					try	
					{
						//------------------------
						// ファイル書き込み
						//------------------------
						if	( csFile.DataWrite( csContainer ) == true )
						{
							HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌﾟﾛｼﾞｪｸﾄを保存しました。 ﾌﾟﾛｼﾞｪｸﾄ名[" + prjInfData.GetProjectName().ToString() + "] ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ名[" + projectFile + "]" );

							//------------------------
							// ファイル書き込み成功
							//------------------------
							sw = true;
						}
						else
						{
							//------------------------
							// ファイル書き込み失敗
							//------------------------
							HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ書き込みに失敗しました：ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ名[" + projectFile + "]" );
						}
					}
					catch( Exception e )
					{
						HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ書き込みに時に例外を検出しました：ﾌﾟﾛｼﾞｪｸﾄﾌｧｲﾙ名[" + projectFile + "] 例外メッセージ=" + e.Message );
					}
					csFile.Close();
				}
				else
				{
					// When both opens fail, sw stays false and ProjectOut leaves this entry out of
					// the reply list.
					HySLog.LogOut( HySLog.ONLINE, "McDBCnvSubBusiProcedure::SaveProject", "ﾌｧｲﾙが生成できませんでした。" );
				}
			}

			//------------------------
			// 戻り値
			//------------------------
			return( sw );
		}

		/// <summary>
		/// プロジェクトグループのフォルダと説明ファイルを生成する
		/// </summary>
		private	void	MakeProjectGroupFolder( McProjectInfData csPrjctInf )
		{
			// Every path below is home, then group, then subfolder, then ReadMe.txt, across six
			// subfolders; opening with DIRECTORY_MODE.MAKE creates the folders along the way.
			HySString home = HySEnvInf.GetDataHomeDirectory() + new HySString("\\");
			HySString tempGrp = csPrjctInf.GetProjectGroupName() + new HySString("\\");
			HySString tempInput = new HySString( "InputData\\" );
			HySString tempParam = new HySString( "ParameterData\\" );
			HySString tempOut = new HySString( "OutputData\\" );
			HySString tempRef = new HySString( "RefInfo\\" );
			HySString tempScf = new HySString( "SCF\\" );
			HySString tempSupp = new HySString( "Supp\\" );
			HySString file= new HySString( "ReadMe.txt" );

			HySFile fl = new HySFile( home + tempGrp + tempInput + file);

			// Each ReadMe is written only when absent, so later saves into the same group leave
			// existing files untouched.
			if ( fl.Exist() == false )
			{
				// OPEN
				fl.Open( HySFile.OPEN_MODE.CREATE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE );
				fl.WriteText( "入力データ等格納場所" );
				fl.Close();
			}

			fl = new HySFile( home + tempGrp + tempParam + file);
			if ( fl.Exist() == false )
			{
				// OPEN
				fl.Open( HySFile.OPEN_MODE.CREATE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE );
				fl.WriteText( "パラメーターデータ等格納場所" );
				fl.Close();
			}

			fl = new HySFile( home + tempGrp + tempOut + file);
			if ( fl.Exist() == false )
			{
				// OPEN
				fl.Open( HySFile.OPEN_MODE.CREATE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE );
				fl.WriteText( "計算結果等格納場所" );
				fl.Close();
			}

			fl = new HySFile( home + tempGrp + tempRef + file);
			if ( fl.Exist() == false )
			{
				// OPEN
				fl.Open( HySFile.OPEN_MODE.CREATE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE );
				fl.WriteText( "本プロジェクトグループに関する解説等格納場所" );
				fl.Close();
			}

			fl = new HySFile( home + tempGrp + tempScf + file);
			if ( fl.Exist() == false )
			{
				// OPEN
				fl.Open( HySFile.OPEN_MODE.CREATE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE );
				fl.WriteText( "構造定義ファイル等格納場所" );
				fl.Close();
			}

			fl = new HySFile( home + tempGrp + tempSupp + file);
			if ( fl.Exist() == false )
			{
				// OPEN
				fl.Open( HySFile.OPEN_MODE.CREATE, HySFile.READ_WRITE_MODE.WRITE, HySFile.DIRECTORY_MODE.MAKE );
				fl.WriteText( "その他の補足情報格納場所" );
				fl.Close();
			}
			return;
		}
		//==========================
		//メンバデータ定義
		//==========================
		private McBusiProcedure				m_csBusiProcedure;
		/// <summary>
		/// Group name given to projects that arrive without one, so they land in this folder under
		/// the data home directory.
		/// </summary>
		private static readonly string		CNV_DIR					= "CmpProject.Ver1.0";
	}
}
