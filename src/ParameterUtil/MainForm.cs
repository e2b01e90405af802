/*
 * Builds a window from the project.xml in Config.ProjectPath: each top-level element becomes a
 * tree node, folders recursively, and each file node gets a tag chosen by its category attribute.
 * Selecting a node shows that tag's Data, or the tag itself, in the property grid, and the save
 * button writes it back only when it is a Parameter.
 */
using BELVOLOR.Construction.Util;
using ParameterDQ.Construction.Util;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WorkData;

namespace ParameterUtil
{
    /// <summary>
    /// 主窗口: the project's tree of folders and parameter files from project.xml, beside a property
    /// grid for the selected node.
    /// </summary>
    public class MainForm : Form
    {
        private readonly TreeView treeView = new TreeView { Dock = DockStyle.Left, Width = 260, HideSelection = false };
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly List<string> chartLayers;

        public MainForm()
        {
            Text = "ParameterUtil - " + Config.ProjectPath;
            Size = new Size(900, 640);
            toolStrip.Items.Add("保存", null, (sender, e) => (propertyGrid.SelectedObject as Parameter)?.WriteData());
            // A chart or adjust tag whose Data is null falls through the ?? chain to the tag
            // itself; the object cast lets the chain join the differently typed Data values.
            treeView.AfterSelect += (sender, e) => propertyGrid.SelectedObject = (object)(e.Node.Tag as ChartNodeTag)?.Data ?? (e.Node.Tag as AdjustNodeTag)?.Data ?? e.Node.Tag;
            // The last control added docks first, so the toolstrip and the tree take their edges
            // before the grid fills what is left.
            Controls.Add(propertyGrid);
            Controls.Add(treeView);
            Controls.Add(toolStrip);

            XElement project = XElement.Load(Path.Combine(Config.ProjectPath, "project.xml"));
            // Chart file names without extension, in document order and at any depth; built before
            // any node because adjust nodes get this same list object as FileLayers.
            chartLayers = project.Descendants("file").Where(e => (string)e.Attribute("category") == "chart")
                .Select(e => Path.GetFileNameWithoutExtension((string)e.Attribute("name"))).ToList();
            foreach (XElement element in project.Elements())
            {
                treeView.Nodes.Add(CreateNode(element));
            }
            treeView.ExpandAll();
        }

        private TreeNode CreateNode(XElement element)
        {
            string name = (string)element.Attribute("name");
            var node = new TreeNode(Path.GetFileName(name));
            if (element.Name == "folder")
            {
                node.Tag = new NodeFolderTag { Element = element };
                node.Nodes.AddRange(element.Elements().Select(CreateNode).ToArray());
                return node;
            }
            string layer = Path.GetFileNameWithoutExtension(name);
            switch ((string)element.Attribute("category"))
            {
                case "chart":
                    // CreateBaseData runs before the Parameter below is built, so anything it
                    // writes is there when the node reads it.
                    if (!File.Exists(FileHelp.Convert2AbsolutePath(name)))
                    {
                        new ParameterDataManager().CreateBaseData(layer);
                    }
                    // ID is the layer's index in chartLayers; duplicate base names all get the
                    // first one's index.
                    node.Tag = new ChartNodeTag(element, new LayerData { ID = chartLayers.IndexOf(layer), Name = layer },
                        new ChartNodeData(new Parameter(name) { DataRootPath = Config.ProjectPath }));
                    break;
                case "adjust":
                    node.Tag = new AdjustNodeTag(element, new AdjustNodeData(new Parameter(name) { DataRootPath = Config.ProjectPath }) { FileLayers = chartLayers });
                    break;
                case "anylize":
                    node.Tag = new AnylizeNodeTag(element) { Name = layer, Parameter = StructureCalculateParameter.CreateDefaultParameter() };
                    break;
                default:
                    node.Tag = new NodeFileTag(element);
                    break;
            }
            // Grey: the input file of a chart or adjust node is missing.
            if ((node.Tag as ChartNodeTag)?.IsLoaded == false || (node.Tag as AdjustNodeTag)?.IsLoaded == false)
            {
                node.ForeColor = Color.Gray;
            }
            return node;
        }
    }
}
