/*
 * Tests how SequenceData reads the help topic file and the step (node) file from the data folder,
 * and how it picks a topic's start step for the running Windows version. The constructor moves any
 * existing files aside and Dispose restores them. Each test therefore writes its own content
 * through WriteFiles before it creates a SequenceData and calls Load. When a file is missing, Load
 * shows a message box, and LoadClosingMessageBoxes closes it from a timer so the test does not
 * block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CatHelpWizard.Data;
using Xunit;

namespace Cat.Tests
{
    // Loads the help files from the data folder as SequenceData does; the files there are kept
    // aside and put back after each test.
    public class HelpWizardTests : IDisposable
    {
        /// <summary>
        /// Full paths of the two files the tests overwrite; they are set once in the constructor
        /// and used again by Dispose.
        /// </summary>
        private readonly string topicFile;
        private readonly string nodeFile;

        public HelpWizardTests()
        {
            string folder = string.Empty;
            LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref folder);
            // The topic file name is hidden string 72, "72" under the stand-in.
            topicFile = folder + "72";
            nodeFile = Path.Combine(folder, NodeFile.NODE_FILE_NAME);
            // Both files are moved aside before any test writes them, so the tests read only the
            // lines WriteFiles puts there.
            KeepAside(topicFile);
            KeepAside(nodeFile);
        }

        public void Dispose()
        {
            PutBack(topicFile);
            PutBack(nodeFile);
        }

        /// <summary>
        /// Any .testsave left by an earlier run is deleted first, because File.Move throws when the
        /// target already exists; a file that is absent is simply not moved.
        /// </summary>
        private static void KeepAside(string file)
        {
            File.Delete(file + ".testsave");
            if (File.Exists(file))
            {
                File.Move(file, file + ".testsave");
            }
        }

        /// <summary>
        /// Removes what the test wrote, then moves the kept copy back; if nothing was kept, the
        /// file stays absent, as it was before the test.
        /// </summary>
        private static void PutBack(string file)
        {
            File.Delete(file);
            if (File.Exists(file + ".testsave"))
            {
                File.Move(file + ".testsave", file);
            }
        }

        private void WriteFiles()
        {
            // Topic lines have eight fields: ID, text and six start-step columns. The first line
            // is a header that Load skips. "6,Too,few" and the blank line have the wrong field
            // count and each become a default topic with ID -1, so Load yields topics 5, -1, -1
            // and 7.
            File.WriteAllLines(topicFile, new[]
            {
                "1,Header with eight fields,1,1,1,1,1,1",
                "5,Connect,10,11,12,13,14,15",
                "6,Too,few",
                "",
                "7,No step on 7 64-bit,10,10,10,10,10,-1",
            });
            // The node file also begins with a header, followed by steps 10 to 15, one for each
            // start-step column of the Connect topic.
            File.WriteAllLines(nodeFile, new[] { "ID,Step", "10,a", "11,b", "12,c", "13,d", "14,e", "15,f" });
        }

        // Load shows a message box for a missing file: close the boxes of this thread.
        private static bool LoadClosingMessageBoxes(SequenceData data, ref int boxes)
        {
            int closed = 0;
            // A Windows Forms timer ticks on this thread's message loop. So while Load sits in a
            // modal loop, the tick runs every 200 ms and closes each modal form this thread owns.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The open forms are copied to a list first, because closing one changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.InvokeRequired && form.Modal)
                        {
                            form.Close();
                            closed++;
                        }
                    }
                };
                timer.Start();
                bool result = data.Load();
                // The count is read after Load returns, so it covers every box shown during the
                // call.
                boxes = closed;
                return result;
            }
        }

        [Fact]
        public void Load_SkipsTheHeader_AndGivesADefaultTopicForAWrongFieldCount()
        {
            WriteFiles();
            SequenceData data = new SequenceData();

            Assert.True(data.Load());

            Assert.Equal(new[] { 5, -1, -1, 7 }, Enumerable.Range(0, data.GetTopicCount()).Select(i => data.GetTopicAt(i).ID));
            Topic connect = data.GetTopicAt(0);
            Assert.Equal("Connect", connect.Text);
            // The columns go XP, Vista, 7, each 32-bit then 64-bit.
            Assert.Equal(new[] { 10, 11, 12, 13, 14, 15 }, new[] { connect.WndXP32StartNode, connect.WndXP64StartNode, connect.WndVista32StartNode, connect.WndVista64StartNode, connect.Wnd732StartNode, connect.Wnd764StartNode });
            Topic tooFew = data.GetTopicAt(1);
            Assert.Equal(string.Empty, tooFew.Text);
            Assert.Equal(-1, tooFew.WndXP32StartNode);
            Assert.Equal(-1, tooFew.Wnd764StartNode);

            Assert.Equal(new[] { 10, 11, 12, 13, 14, 15 }, Enumerable.Range(0, data.GetNodeCount()).Select(i => data.GetNodeAt(i).ID));
            Assert.Equal(13, data.GetNode(13).ID);
            // An unknown step ID gives back a node whose ID is -1.
            Assert.Equal(-1, data.GetNode(99).ID);
        }

        [Fact]
        public void StartStep_IsTheColumnOfTheRunningSystem()
        {
            WriteFiles();
            SequenceData data = new SequenceData();
            Assert.True(data.Load());

            // Columns 10 to 15 are XP, Vista and 7, each 32-bit then 64-bit; no column is -1.
            OS os = data.GetOperatingSystem();
            // For example, on Vista 64-bit the index is 3, so the expected start step is 13.
            // Further down, topic 3 is the line with ID 7, whose last column, Windows 7 64-bit,
            // holds -1.
            int expected = os == OS.OSUnknown ? -1 : 10 + Array.IndexOf(new[] { OS.OSWindowsXP_32, OS.OSWindowsXP_64, OS.OSWindowsVista_32, OS.OSWindowsVista_64, OS.OSWindows7_32, OS.OSWindows7_64 }, os);
            Assert.Equal(expected, data.GetTopicStartNode(0));
            if (expected >= 0)
            {
                Assert.Equal(expected, data.GetNode(expected).ID);
            }
            // A topic line of the wrong field count has no start step on any system.
            Assert.Equal(-1, data.GetTopicStartNode(1));
            // A -1 column gives -1 on that system only.
            Assert.Equal(os == OS.OSWindows7_64 || os == OS.OSUnknown ? -1 : 10, data.GetTopicStartNode(3));
        }

        [Fact]
        public void Load_ReturnsFalseForAMissingFile_AndStillLoadsTheOther()
        {
            WriteFiles();
            File.Delete(nodeFile);
            SequenceData data = new SequenceData();
            int boxes = 0;

            // With the node file gone, Load reports false after one box, but it has still read all
            // four topics.
            Assert.False(LoadClosingMessageBoxes(data, ref boxes));
            Assert.Equal(1, boxes);
            Assert.Equal(4, data.GetTopicCount());

            WriteFiles();
            // The same check the other way round: the topic file is missing and all six nodes
            // load; boxes is overwritten by the call.
            File.Delete(topicFile);
            data = new SequenceData();
            Assert.False(LoadClosingMessageBoxes(data, ref boxes));
            Assert.Equal(1, boxes);
            Assert.Equal(6, data.GetNodeCount());
        }
    }
}
