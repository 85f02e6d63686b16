/*
 * Runs the built StreamerDirOptionBuilder.dll under dotnet as a child process, with an XML node
 * file written to a fresh temporary folder, and compares what it prints to standard output. The
 * run helper replaces the token FILE in each argument with the real file path and turns that path
 * back into FILE in the output, so expected strings never hold a machine-specific path.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TelteRo.StreamerDirOptionBuilder.Tests
{
	/// <summary>
	/// Each test runs the built program as its own process, since it keeps its nodes in a static list
	/// and is meant to run once per process.
	/// </summary>
	public class OptionBuilderTests
	{
		static string run(string xml,params string[] args)
		{
			DirectoryInfo folder=Directory.CreateTempSubdirectory();
			try
			{
				string fileName=Path.Combine(folder.FullName,"nodes.xml");
				File.WriteAllText(fileName,xml);
				ProcessStartInfo startInfo=new ProcessStartInfo("dotnet");
				startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory,"StreamerDirOptionBuilder.dll"));
				foreach(string arg in args)
				{
					// Replace applies to every argument, so "FILE.missing" becomes the real path
					// plus ".missing", a file that is never written.
					startInfo.ArgumentList.Add(arg.Replace("FILE",fileName));
				}
				startInfo.RedirectStandardOutput=true;
				using(Process process=Process.Start(startInfo))
				{
					// Reading all output before WaitForExit keeps the child from blocking on a
					// full pipe. Only standard output is captured, so text written to standard
					// error never reaches the assertions.
					string output=process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					return output.Replace(fileName,"FILE");
				}
			}
			finally
			{
				// The recursive delete also removes nodes.xml, and the finally block runs even if
				// the process fails to start.
				folder.Delete(true);
			}
		}

		static string line(string text)
		{
			return text+Environment.NewLine;
		}

		[Fact]
		public void StreamerDirOptionsAddsEachKnownNodeInOrder()
		{
			string xml="<nodes><node type=\"DIR\"/><node type=\"OTHER\" defaultFile=\"x.bin\"/><node type=\"APP\" baseModuleName=\"main\"/>"
				+"<node type=\"RES1\" defaultFile=\"r1.res\" baseModuleName=\"res1\"/></nodes>";
			Assert.Equal(line("-n foo -i 12 -o foo.dir foo.otv -mf autoload -mt autoexec -mn main r1.res -mn res1 -mf +relocate+preload"),
				run(xml,"FILE","foo","12","streamerDirOptions"));
		}

		[Fact]
		public void BuildAppRuleListsResourceAndSecurityFiles()
		{
			string xml="<nodes><node type=\"SECURITY\" defaultFile=\"sec.bin\"/><node type=\"RES2\" defaultFile=\"r2.res\"/>"
				+"<node type=\"RES1\" defaultFile=\"r1.res\"/></nodes>";
			Assert.Equal(line("foo.otv r1.res r2.res sec.bin"),run(xml,"FILE","foo","12","buildAppRule"));
		}

		[Fact]
		public void OptionsMatchTypesAsSubstringsInBranchOrder()
		{
			string xml="<nodes><node type=\"APPDIR\" baseModuleName=\"main\"/><node type=\"DATA_1\" defaultFile=\"d.bin\" baseModuleName=\"d1\" modulesize=\"8\"/></nodes>";
			// The expected text has no -mn main option, although the first node's type is APPDIR.
			Assert.Equal(line("-n foo -i 12 -o foo.dir d.bin -mn d1 -ms 8"),run(xml,"FILE","foo","12","streamerDirOptions"));
		}

		[Fact]
		public void BuildRuleMatchesTypesExactlyAndTrimsOnlyItsEnds()
		{
			string xml="<nodes><node type=\"RES1_X\" defaultFile=\"x.res\"/><node type=\"RES1\" defaultFile=\"r1.res\"/>"
				+"<node type=\"SECURITY\" defaultFile=\"sec1.bin\"/><node type=\"SECURITY\" defaultFile=\"sec2.bin\"/></nodes>";
			// The expected text keeps two spaces where no RES2 node exists. Only sec1.bin appears
			// of the two SECURITY files, and x.res from RES1_X appears nowhere.
			Assert.Equal(line("foo.otv r1.res  sec1.bin"),run(xml,"FILE","foo","12","buildAppRule"));
			Assert.Equal(line("foo.otv r1.res"),run("<nodes><node type=\"RES1\" defaultFile=\"r1.res\"/></nodes>","FILE","foo","12","buildAppRule"));
		}

		[Fact]
		public void UserMistakesAreAnswered()
		{
			string xml="<nodes><node type=\"DIR\"/></nodes>";
			Assert.Equal(line("Not enough args."),run(xml,"FILE","foo","12"));
			Assert.Equal(line("File: FILE.missing does not exist"),run(xml,"FILE.missing","foo","12","streamerDirOptions"));
			// The command name is matched case-sensitively, so BuildAppRule is rejected.
			Assert.Equal(line("Build streamerDirOptions or buildAppRule"),run(xml,"FILE","foo","12","BuildAppRule"));
			// The root element is other, not nodes. Only the start of the message is checked.
			Assert.StartsWith("Error while reading node input file.",run("<other><node type=\"DIR\"/></other>","FILE","foo","12","streamerDirOptions"));
		}
	}
}
