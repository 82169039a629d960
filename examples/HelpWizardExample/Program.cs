using System;
using System.IO;
using CatHelpWizard.Data;

namespace HelpWizardExample
{
    /// <summary>
    /// Example of the CatHelpWizard library: loads the topic file and the node file from the data
    /// folder and prints each topic with its start step on the running system.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main()
        {
            // The topic file is the data folder followed by hidden string 72 ("72" under the
            // stand-in); the node file is NodeFile.NODE_FILE_NAME in the data folder. Sample files
            // made for this example are put there when missing.
            string dataFolder = string.Empty;
            LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref dataFolder);
            string sampleFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            CopyWhenMissing(Path.Combine(sampleFolder, "Topics.csv"), dataFolder + "72");
            CopyWhenMissing(Path.Combine(sampleFolder, NodeFile.NODE_FILE_NAME), Path.Combine(dataFolder, NodeFile.NODE_FILE_NAME));

            SequenceData data = new SequenceData();
            if (!data.Load())
            {
                Console.WriteLine("The help files could not be loaded.");
                return 1;
            }
            Console.WriteLine("System: {0}; {1} topics, {2} steps", data.GetOperatingSystem(), data.GetTopicCount(), data.GetNodeCount());
            for (int i = 0; i < data.GetTopicCount(); i++)
            {
                Topic topic = data.GetTopicAt(i);
                int start = data.GetTopicStartNode(i);
                // -1: no start step for this system (an unknown system gives -1 for every topic).
                Console.WriteLine("{0} {1}: start step {2}", topic.ID, topic.Text,
                    start < 0 ? "none for this system" : data.GetNode(start).ID.ToString());
            }
            return 0;
        }

        static void CopyWhenMissing(string source, string target)
        {
            if (!File.Exists(target))
            {
                File.Copy(source, target);
            }
        }
    }
}
