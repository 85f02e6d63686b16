/*
 * Holds the shared string tokens: output file extensions, the node type names that node type
 * attributes are compared with, and the two mode words that Main compares with its fourth
 * argument.
 */
namespace TelteRo.StreamerDirOptionBuilder
{
	public class Constants
	{
		public Constants() 
		{
		}

		public static  string DIR_EXTN=".dir";
		public static  string OTV_EXTN=".otv"; 
		/// <summary>
		/// These type names are matched as substrings in addNodeToStreamerOptions, so a type
		/// containing several of them takes the first branch checked there.
		/// </summary>
		public static  string DIR_NODE="DIR";
		public static  string APP_NODE="APP";
		public static  string DATA_NODE="DATA";
		public static  string RES1_NODE="RES1";
		public static  string RES2_NODE="RES2";
		public static  string TRIGGER_NODE="TRIGGER";
		public static  string REDBUTTON_NODE="REDBUTTON";
		public static  string SECURITY_NODE="SECURITY";
		public static  string CAROUSEL_NODE="CAROUSEL";
		public static  string VERSION_INDICATOR_NODE="VIM";
		public static  string PCF_NODE="PCF";

		public static  string SPACE=" ";
		public static  string PATH_DELIMETER=@"\";
        public static  string DIRBUILD_COMMAND="dirbuild";

		public static  string BUILD_STREAMER_DIR_OPTIONS_STRING="streamerDirOptions";
		public static  string BUILD_RULE_STRING="buildAppRule";
	}
}
