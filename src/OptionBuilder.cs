/*
 * Reads a list of node elements from an XML file and prints one of two command strings built from
 * them, the application name and the application ID. Main calls readNodeNames to fill the shared
 * static node list, then builds the option string, then picks the output by its fourth argument.
 * The streamer options string is always built, but it is printed only in the streamerDirOptions
 * mode. The dirbuild rule is built only in the buildAppRule mode. All state is static, so the
 * steps work only in the order Main calls them.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO ;

namespace TelteRo.StreamerDirOptionBuilder
{
	class OptionBuilder
	{
		/// <summary>
		/// Holds NodeInfo values in the file's element order; both builders read this list after
		/// readNodeNames fills it.
		/// </summary>
		static ArrayList nodes=new ArrayList();

		static string applicationName=string.Empty;
		static string applicationID=string.Empty;
		static string streamerOptions=string.Empty;
		static string dirBuildRule=string.Empty;
		static string openTVBinPath=string.Empty;
		static string returnValueOption=string.Empty;

		[STAThread]
		static void Main(string[] args)
		{
			// Any arguments after the fourth are ignored.
			if(args.Length<4)
			{
				Console.WriteLine("Not enough args.");
				return;
			}

			try
			{
				string fileName=args[0];				//Input fileName
				applicationName=args[1];				//Application Name
				applicationID=args[2];					//Application Id
				returnValueOption=args[3];				//Options For Building String

				if(System.IO.File.Exists(fileName))
				{
					// On a false result the method has already printed the error, so nothing more
					// is written.
					if(readNodeNames(fileName))
					{
						writeApplicationDetails();
						prepareStreamerDirOptions();
						if(returnValueOption.Equals(Constants.BUILD_RULE_STRING))
						{
							prepareDirBuildRule();
							Console.WriteLine(dirBuildRule);//Writing a String that builds DIR BuildRule
						}
						else if(returnValueOption.Equals(Constants.BUILD_STREAMER_DIR_OPTIONS_STRING))
						{
							Console.WriteLine(streamerOptions);//Writing a String that comprises of details supplied in the input.xml
						}
						else
						{
							Console.WriteLine("Build "+Constants.BUILD_STREAMER_DIR_OPTIONS_STRING + " or "+ Constants.BUILD_RULE_STRING);
						}
						
					}
				}
				else
				{
					Console.WriteLine("File: "+fileName+" does not exist");
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		}

		static bool readNodeNames(string filename)
		{
			try
			{
				XmlDataDocument doc=new XmlDataDocument();
				// With no resolver, external DTDs or entities are not fetched while the file
				// loads.
				doc.XmlResolver=null;
				doc.Load(filename);

				// If the document element is not named nodes, root is null and the next line
				// throws, which the catch turns into a false result.
				XmlElement root=doc["nodes"];
				// Matches node elements at any depth below the root, not only its direct children.
				XmlNodeList obtNodeList=root.GetElementsByTagName("node");

				for(int i=0;i<obtNodeList.Count;i++)
				{
					XmlElement currentElement=(XmlElement)obtNodeList.Item(i);
					string type=	currentElement.GetAttribute("type");
					string count=	currentElement.GetAttribute("count");
					string defaultFile=	currentElement.GetAttribute("defaultFile");
					string baseModuleName=	currentElement.GetAttribute("baseModuleName");
					string modulesize=	currentElement.GetAttribute("modulesize");

					NodeInfo nodeInfoObj=new NodeInfo(type,count,defaultFile,baseModuleName,modulesize);
					nodes.Add(nodeInfoObj);
				}
				return true;
			}
				catch(Exception e)
			{
				Console.WriteLine("Error while reading node input file." + e.ToString());
			}
			return false;
		}

		static void prepareStreamerDirOptions()
		{
			for(int i=0;i<nodes.Count;i++)
			{
				addNodeToStreamerOptions((NodeInfo)nodes[i]);
			}
		}

		static void addNodeToStreamerOptions(NodeInfo nodeInfoObj)
		{
			string type=	nodeInfoObj.type;
			string defaultFile=	nodeInfoObj.defaultFile;
			string baseModuleName=	nodeInfoObj.baseModuleName;
			string modulesize=	nodeInfoObj.modulesize;

			// Checks run in this order and the first substring hit wins. A type matching none of
			// them adds nothing.
			if(type.IndexOf(Constants.DIR_NODE)!=-1)
			{
				// Example: application game with a DIR node and an APP node whose base module is
				// main gives "-n game -i 7 -o game.dir game.otv -mf autoload -mt autoexec -mn
				// main".
				streamerOptions+= " -o "+ applicationName+ Constants.DIR_EXTN;
			}
			else
				if(type.IndexOf(Constants.APP_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + applicationName + Constants.OTV_EXTN + " -mf autoload -mt autoexec -mn "+ baseModuleName;
			}
				else
				if(type.IndexOf(Constants.RES1_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -mf +relocate+preload";
			}
				else
				if(type.IndexOf(Constants.RES2_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " +baseModuleName + " -mf +relocate+preload";
			}
				else
				if(type.IndexOf(Constants.DATA_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -ms "+ modulesize;
			}
				else if(type.IndexOf(Constants.TRIGGER_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -ms "+ modulesize;
			}
				else
				if(type.IndexOf(Constants.REDBUTTON_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -mf +autoload";
			}
				else
				if(type.IndexOf(Constants.SECURITY_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -ms "+ modulesize;
			}
				else
				if(type.IndexOf(Constants.CAROUSEL_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -ms "+ modulesize;
			}
				else
				if(type.IndexOf(Constants.VERSION_INDICATOR_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -ms "+ modulesize;
			}
				else
				if(type.IndexOf(Constants.PCF_NODE)!=-1)
			{
				streamerOptions+= Constants.SPACE + defaultFile + " -mn " + baseModuleName + " -ms "+ modulesize;
			}
		}

		static void writeApplicationDetails()
		{
			// Assigns rather than appends, so it must run before prepareStreamerDirOptions.
			streamerOptions = "-n "+applicationName+" -i "+applicationID ;
		}

		static void prepareDirBuildRule()
		{
			// Example: application game, RES1 a.res, no RES2, SECURITY sec.bin gives "game.otv
			// a.res  sec.bin", with two spaces where RES2 is empty.
			dirBuildRule=string.Concat(applicationName , Constants.OTV_EXTN , Constants.SPACE , getResourceFilenames() , Constants.SPACE , getDefaultFileFor(Constants.SECURITY_NODE)); 
			// Trim removes only leading and trailing spaces, so gaps left inside by missing files
			// stay.
			dirBuildRule=dirBuildRule.Trim();
		}

		static string getResourceFilenames()
		{
			string res1=getDefaultFileFor(Constants.RES1_NODE);
			string res2=getDefaultFileFor(Constants.RES2_NODE);
			return res1 + Constants.SPACE + res2;
		}

		static string getDefaultFileFor(string nodeType)
		{
			for(int i=0;i<nodes.Count;i++)
			{
				// Unlike the option builder, this needs an exact match on the type, and the first
				// matching node is used.
				if(((NodeInfo)nodes[i]).type.Equals(nodeType))
				{
					return ((NodeInfo)nodes[i]).defaultFile;
				}
			}
			return string.Empty;
		}
	}
}
