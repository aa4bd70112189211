/*
 * Opens the application's compiled HTML help at the index entry tied to a dialog message code.
 * Each public constant is a message code whose text equals its field name. GetNavigatorKey looks
 * that text up in the HySHelpKeyResources resource table to get the help keyword.
 * ShowHelpNavigator builds the help file path from environment settings and opens the help at that
 * keyword. A code with no keyword shows nothing and raises no error.
 */
using System.Text;
using System.Windows.Forms;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    /// <summary>
    /// ヘルプの表示オブジェクト
    /// </summary>
    public class HySShowHelpNavigator : HySRoot
    {
        /// <summary> ヘルプファイルのインデックス値 </summary>
        // プロジェクト関連
        public static readonly HySString NAV_MSG_PROJECT_0001 = new HySString("NAV_MSG_PROJECT_0001");
        /// <summary>
        /// Each value repeats its field name because that text is the resource key. Changing one
        /// without changing the resource table makes the lookup return null, and the help call then
        /// does nothing.
        /// </summary>
        public static readonly HySString NAV_MSG_PROJECT_0002 = new HySString("NAV_MSG_PROJECT_0002");
        public static readonly HySString NAV_MSG_PROJECT_0003 = new HySString("NAV_MSG_PROJECT_0003");
        public static readonly HySString NAV_MSG_PROJECT_0004 = new HySString("NAV_MSG_PROJECT_0004");
        public static readonly HySString NAV_MSG_PROJECT_0005 = new HySString("NAV_MSG_PROJECT_0005");
        public static readonly HySString NAV_MSG_PROJECT_0006 = new HySString("NAV_MSG_PROJECT_0006");
        // ライブラリコンポーネント関連
        public static readonly HySString NAV_MSG_LIBRARY_0001 = new HySString("NAV_MSG_LIBRARY_0001");
        public static readonly HySString NAV_MSG_LIBRARY_0002 = new HySString("NAV_MSG_LIBRARY_0002");
        public static readonly HySString NAV_MSG_LIBRARY_0003 = new HySString("NAV_MSG_LIBRARY_0003");
        // モデル関連
        public static readonly HySString NAV_MSG_MODEL_0001 = new HySString("NAV_MSG_MODEL_0001");
        public static readonly HySString NAV_MSG_MODEL_0002 = new HySString("NAV_MSG_MODEL_0002");
        public static readonly HySString NAV_MSG_MODEL_0003 = new HySString("NAV_MSG_MODEL_0003");
        public static readonly HySString NAV_MSG_MODEL_0004 = new HySString("NAV_MSG_MODEL_0004");
        public static readonly HySString NAV_MSG_MODEL_0005 = new HySString("NAV_MSG_MODEL_0005");
        public static readonly HySString NAV_MSG_MODEL_0006 = new HySString("NAV_MSG_MODEL_0006");
        public static readonly HySString NAV_MSG_MODEL_0007 = new HySString("NAV_MSG_MODEL_0007");
        public static readonly HySString NAV_MSG_MODEL_0008 = new HySString("NAV_MSG_MODEL_0008");
        public static readonly HySString NAV_MSG_MODEL_0009 = new HySString("NAV_MSG_MODEL_0009");
        public static readonly HySString NAV_MSG_MODEL_0010 = new HySString("NAV_MSG_MODEL_0010");
        public static readonly HySString NAV_MSG_MODEL_0011 = new HySString("NAV_MSG_MODEL_0011");
        public static readonly HySString NAV_MSG_MODEL_0012 = new HySString("NAV_MSG_MODEL_0012");
        public static readonly HySString NAV_MSG_MODEL_0013 = new HySString("NAV_MSG_MODEL_0013");
        public static readonly HySString NAV_MSG_MODEL_0014 = new HySString("NAV_MSG_MODEL_0014");
        public static readonly HySString NAV_MSG_MODEL_0015 = new HySString("NAV_MSG_MODEL_0015");
        public static readonly HySString NAV_MSG_MODEL_0016 = new HySString("NAV_MSG_MODEL_0016");
        public static readonly HySString NAV_MSG_MODEL_0017 = new HySString("NAV_MSG_MODEL_0017");
        public static readonly HySString NAV_MSG_MODEL_0018 = new HySString("NAV_MSG_MODEL_0018");
        public static readonly HySString NAV_MSG_MODEL_0019 = new HySString("NAV_MSG_MODEL_0019");
        public static readonly HySString NAV_MSG_MODEL_0020 = new HySString("NAV_MSG_MODEL_0020");
        public static readonly HySString NAV_MSG_MODEL_0021 = new HySString("NAV_MSG_MODEL_0021");
        // レポート関連
        public static readonly HySString NAV_MSG_REPORT_0001 = new HySString("NAV_MSG_REPORT_0001");
        public static readonly HySString NAV_MSG_REPORT_0002 = new HySString("NAV_MSG_REPORT_0002");
        public static readonly HySString NAV_MSG_REPORT_0003 = new HySString("NAV_MSG_REPORT_0003");
        public static readonly HySString NAV_MSG_REPORT_0004 = new HySString("NAV_MSG_REPORT_0004");
        public static readonly HySString NAV_MSG_REPORT_0005 = new HySString("NAV_MSG_REPORT_0005");
        public static readonly HySString NAV_MSG_REPORT_0006 = new HySString("NAV_MSG_REPORT_0006");
        public static readonly HySString NAV_MSG_REPORT_0007 = new HySString("NAV_MSG_REPORT_0007");
        public static readonly HySString NAV_MSG_REPORT_0008 = new HySString("NAV_MSG_REPORT_0008");
        public static readonly HySString NAV_MSG_REPORT_0009 = new HySString("NAV_MSG_REPORT_0009");
        public static readonly HySString NAV_MSG_REPORT_0010 = new HySString("NAV_MSG_REPORT_0010");
        public static readonly HySString NAV_MSG_REPORT_0011 = new HySString("NAV_MSG_REPORT_0011");
        public static readonly HySString NAV_MSG_REPORT_0012 = new HySString("NAV_MSG_REPORT_0012");
        public static readonly HySString NAV_MSG_REPORT_0013 = new HySString("NAV_MSG_REPORT_0013");
        public static readonly HySString NAV_MSG_REPORT_0014 = new HySString("NAV_MSG_REPORT_0014");
        public static readonly HySString NAV_MSG_REPORT_0015 = new HySString("NAV_MSG_REPORT_0015");
        public static readonly HySString NAV_MSG_REPORT_0016 = new HySString("NAV_MSG_REPORT_0016");
        public static readonly HySString NAV_MSG_REPORT_0017 = new HySString("NAV_MSG_REPORT_0017");
        // RSD関連
        public static readonly HySString NAV_MSG_RSD_0001 = new HySString("NAV_MSG_RSD_0001");
        public static readonly HySString NAV_MSG_RSD_0002 = new HySString("NAV_MSG_RSD_0002");
        public static readonly HySString NAV_MSG_RSD_0003 = new HySString("NAV_MSG_RSD_0003");
        public static readonly HySString NAV_MSG_RSD_0004 = new HySString("NAV_MSG_RSD_0004");
        // JavaDriverにて使用
        public static readonly HySString NAV_MSG_JPRIVER_0001 = new HySString("NAV_MSG_JPRIVER_0001");
        public static readonly HySString NAV_MSG_JPRIVER_0002 = new HySString("NAV_MSG_JPRIVER_0002");
        public static readonly HySString NAV_MSG_JPRIVER_0003 = new HySString("NAV_MSG_JPRIVER_0003");
        // ModelGenerator関連
        public static readonly HySString NAV_MSG_MODELGEN_0001 = new HySString("NAV_MSG_MODELGEN_0001");
        public static readonly HySString NAV_MSG_MODELGEN_0002 = new HySString("NAV_MSG_MODELGEN_0002");
        public static readonly HySString NAV_MSG_MODELGEN_0003 = new HySString("NAV_MSG_MODELGEN_0003");
        public static readonly HySString NAV_MSG_MODELGEN_0004 = new HySString("NAV_MSG_MODELGEN_0004");
        // RWD関連
        public static readonly HySString NAV_MSG_RWD_0001 = new HySString("NAV_MSG_RWD_0001");
        public static readonly HySString NAV_MSG_RWD_0002 = new HySString("NAV_MSG_RWD_0002");

        /// <summary>
        /// ヘルプファイルのキー値を返す
        /// </summary>
        /// <param name="MsgCode">ダイアログで使用したメッセージコード</param>
        /// <returns>メッセージコードに対応したヘルプファイルのキー値。returnのNullの場合はKEYが存在しないことを表す</returns>
        public static string GetNavigatorKey(HySString MsgCode)
        {
            // Starts as null, so a missing key and every caught failure give the same result.
            string str = null;
            try
            {
                // ResourceManager.GetString returns null for a name absent from the table. A null
                // MsgCode throws here and is caught below.
                str = Properties.HySHelpKeyResources.ResourceManager.GetString(MsgCode.ToString());
            }
            catch
            {
                // The bare catch turns any exception, including a missing resource set, into null,
                // so callers cannot tell a failure from an unknown code.
                return null;
            }
            return str;
        }

        /// <summary>
        /// ヘルプを表示する
        /// 1.環境設定ファイルから、操作説明ファイル名を取得する。
        /// 2.ホームディレクトリ、help フォルダ、カルチャディレクトリから操作説明ファイルパスを組み立てる。
        /// 3.HTML ヘルプを指定したキーワードで検索し、キーワードのインデックスを表示します。
        /// </summary>
        /// <param name="MsgCode">ダイアログで使用したメッセージコード</param>
        /// <param name="csParent">親コントロール（参照しない）</param>
        public static void ShowHelpNavigator(HySString MsgCode,Control csParent)
        {
            // 引数チェック
            string targetKey = GetNavigatorKey(MsgCode);
            // A null or empty keyword skips the help call entirely, so unmapped codes are ignored
            // without a message.
            if (targetKey != null && targetKey.Length > 0)
            {
                // 操作説明ファイルパス
                HySString src = HySEnvInf.GetEnvInf(new HySString("OPERATION_MANUAL_FILENAME"));
                // KeywordIndex opens the help index and selects the entry matching targetKey. The
                // file name comes from the OPERATION_MANUAL_FILENAME environment setting. The path
                // joins the home directory, "\help\", the culture directory and that file name in
                // this order. No separator is added between the culture directory and the file
                // name, so one of those two values must supply it. Example: home "C:\App", culture
                // "ja\" and file "manual.chm" give "C:\App\help\ja\manual.chm".
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                // ChmファイルからMsclass上で呼ばれるとUIスレッドのエラーが発生するため
                // csParentと共通化してあるが、csParentの参照は行わない
                Help.ShowHelp(new Control(),
                              HySEnvInf.GetHomeDirectory().ToString() + "\\" +
                              "help" + "\\" +
                              HySEnvInf.GetCultureDirectory().ToString() +
                              src.ToString(),
                              navigator,
                              targetKey);
            }
            return;
        }
    }
}
