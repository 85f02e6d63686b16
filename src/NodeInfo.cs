/*
 * Carries the five attributes read from one node element, all kept as raw strings; an absent
 * attribute arrives as an empty string.
 */
namespace TelteRo.StreamerDirOptionBuilder
{
	public struct NodeInfo
	{
		public string type;
		public string count;
		public string defaultFile;
		public string baseModuleName;
		public string modulesize;

		public NodeInfo(string type,string count,string defaultFile,string baseModuleName,string modulesize)
		{
			this.type=type;
			this.count=count;
			this.defaultFile=defaultFile;
			this.baseModuleName=baseModuleName;
			this.modulesize=modulesize;
		}
	}
}
