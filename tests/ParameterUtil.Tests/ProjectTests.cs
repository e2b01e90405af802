/*
 * Tests the project level: base data built from the well table, the main window over a sample
 * project, the node tags, and AdjustNodeData's well file and layer list. Each test works inside a
 * TempProject; the window test copies the sample project folder from beside the test assembly,
 * leaving out the T2 files so the window must create that layer's data itself.
 */
using BELVOLOR.Construction.Util;
using ParameterDQ.Construction.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace ParameterUtil.Tests
{
    public class ProjectTests
    {
        static Parameter Read(TempProject project, string file)
        {
            var parameter = new Parameter(file) { DataRootPath = project.Root };
            // Asserts the read succeeded, so a missing or unreadable file fails at this call.
            Assert.True(parameter.ReadData());
            return parameter;
        }

        [Fact]
        public void CreateBaseDataWritesTheLayerFromTheWellExtent()
        {
            using (var project = new TempProject())
            {
                // The third well has no X, so the X range comes from two wells only, 100 to 300.5,
                // while Y spans 500 to 900.
                project.File("WellBase.xml", "<ArrayOfWellBase><WellBase><X>100</X><Y>900</Y></WellBase><WellBase><X>300.5</X><Y>500</Y></WellBase><WellBase><Y>700</Y></WellBase></ArrayOfWellBase>");
                new ParameterDataManager().CreateBaseData("T1");
                var wells = Read(project, "middle/T1.ini");
                Assert.Equal(new[] { 100, 300.5, 500, 900 }, new[] { wells.XMin, wells.XMax, wells.YMin, wells.YMax });
                Assert.Equal(640, wells.M);

                File.Delete(project.File("WellBase.xml"));
                // With no well table there are no rows, so CreateBaseData returns null and writes
                // no INI.
                Assert.Null(new ParameterDataManager().CreateBaseData("T2"));
                Assert.False(File.Exists(project.File("middle/T2.ini")));
            }
        }
    
        [Fact]
        public void MainWindowShowsTheProjectAndSavesTheSelectedLayer()
        {
            using (var project = new TempProject())
            {
                string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project");
                // Paths stay relative to the sample folder, and any path containing "T2." is
                // skipped.
                foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories).Where(f => !f.Contains("T2.")))
                {
                    string copy = project.File(file.Substring(sample.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
                using (var form = new MainForm())
                {
                    // Show creates the handles the TreeView needs before a SelectedNode change
                    // raises AfterSelect.
                    form.Show();
                    TreeNode folder = form.Controls.OfType<TreeView>().Single().Nodes[0];
                    TreeNode[] nodes = folder.Nodes.Cast<TreeNode>().ToArray();
                    Assert.IsType<NodeFolderTag>(folder.Tag);
                    // One top folder whose five children come in project.xml order, with two chart
                    // nodes followed by one adjust, one anylize and one plain file node.
                    Assert.Equal(new[] { typeof(ChartNodeTag), typeof(ChartNodeTag), typeof(AdjustNodeTag), typeof(AnylizeNodeTag), typeof(NodeFileTag) }, nodes.Select(n => n.Tag.GetType()));

                    var t1 = (ChartNodeTag)nodes[0].Tag;
                    var t2 = (ChartNodeTag)nodes[1].Tag;
                    Assert.True(t1.IsLoaded);
                    // T2's files were not copied, so its node is grey, yet its INI now exists,
                    // written while the node was built.
                    Assert.False(t2.IsLoaded);
                    Assert.Equal(Color.Gray, nodes[1].ForeColor);
                    Assert.Equal("T2", t2.LayerData.Name);
                    Assert.Equal(20512000, Read(project, "middle/T2.ini").XMin);
                    // The adjust node's layers are the chart layers in project order.
                    Assert.Equal(new[] { "T1", "T2" }, ((AdjustNodeTag)nodes[2].Tag).Data.FileLayers);
                    Assert.Equal("T1", ((AnylizeNodeTag)nodes[3].Tag).Name);

                    folder.TreeView.SelectedNode = nodes[0];
                    Assert.Same(t1.Data, form.Controls.OfType<PropertyGrid>().Single().SelectedObject);
                    t1.Data.Smooth = 5;
                    // Clicks 保存, which writes the selected ChartNodeData; the second window reads
                    // the change back from disk.
                    form.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();
                }
                using (var form = new MainForm())
                {
                    var t1 = (ChartNodeTag)form.Controls.OfType<TreeView>().Single().Nodes[0].Nodes[0].Tag;
                    Assert.Equal(5, t1.Data.Smooth);
                }
            }
        }
    
        [Fact]
        public void NodeTagsReadTheirElementAndInput()
        {
            using (var project = new TempProject())
            {
                var element = XElement.Parse("<file name=\"data/T1.xyz\" category=\"chart\" />");
                var file = new NodeFileTag(element);
                Assert.Equal(("data/T1.xyz", ".xyz", "chart"), (file.FileName, file.Extension, file.Category));
                var empty = new NodeFileTag();
                Assert.Equal((null, null, null), (empty.FileName, empty.Extension, empty.Category));

                // A chart tag with no Data is not loaded; once its Input exists it is, and
                // deleting the file afterwards still leaves IsLoaded true.
                var chart = new ChartNodeTag(element, new LayerData());
                Assert.False(chart.IsLoaded);
                chart.Data = new ChartNodeData { Input = "data/T1.xyz" };
                Directory.CreateDirectory(project.File("data"));
                project.File("data/T1.xyz", "1 2 3");
                Assert.True(chart.IsLoaded);
                File.Delete(project.File("data/T1.xyz"));
                Assert.True(chart.IsLoaded);

                project.File("middle/A.ini", "[pages]\r\ninput=data/T1.xyz\r\nm=80");
                var adjust = new AdjustNodeTag(element, new AdjustNodeData(new Parameter("middle/A.ini") { DataRootPath = project.Root }));
                // The adjust tag's input data/T1.xyz no longer exists, so it is not loaded.
                Assert.False(adjust.IsLoaded);
            }
        }

        /// <summary>
        /// Carries only Instance, which the FaultLayer converter needs to reach the AdjustNodeData
        /// whose FileLayers it offers; every other member gives null or does nothing.
        /// </summary>
        class Context : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public IContainer Container => null;
            public PropertyDescriptor PropertyDescriptor => null;
            public object GetService(Type serviceType) => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }

        [Fact]
        public void AdjustNodeDataMovesTheWellFileAndOffersTheLayers()
        {
            using (var project = new TempProject())
            {
                Directory.CreateDirectory(project.File("data"));
                project.File("middle/A.ini", "[pages]\r\ninput=data/T1.xyz\r\nm=80");
                project.File("middle/A.merge", "<MergeTemplate><Title>T [name]</Title></MergeTemplate>");
                string wells = project.File("wells.txt", "W1 1 2");
                // The collection initializer adds to the existing FileLayers list, which must not
                // be null here.
                var adjust = new AdjustNodeData(new Parameter("middle/A.ini") { DataRootPath = project.Root }) { WellFile = wells, FileLayers = { "T1", "T2" } };

                Assert.Equal("T [name]", adjust.OtherData.Title);
                // A well file elsewhere in the project is moved to data/<layer>_well_input.txt,
                // with the layer T1 taken from input data/T1.xyz, and kept as that relative path.
                Assert.Equal("data/T1_well_input.txt", adjust.WellFile);
                Assert.False(File.Exists(wells));
                Assert.Equal("W1 1 2", File.ReadAllText(project.File("data/T1_well_input.txt")));
                // Setting the already moved path again keeps it as is.
                adjust.WellFile = "data/T1_well_input.txt";
                Assert.Equal("data/T1_well_input.txt", adjust.WellFile);

                TypeConverter layers = TypeDescriptor.GetProperties(adjust)["FaultLayer"].Converter;
                Assert.Equal(new[] { "T1", "T2" }, layers.GetStandardValues(new Context { Instance = adjust }).Cast<string>());
            }
        }
    }
}
