// Example program doing the host IDE's part for the 001 controls: it loads the sample project into the
// framework stand-in, lists the project's windows, and opens each control from the real classes the way
// the IDE does (create, Init(framework), SetData(data path), OnClose(window name) when its window
// closes). A control whose class is not in the build yet is not listed.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ECATCfg;

namespace Host.Example
{
    public class HostForm : Form
    {
        private readonly Framework framework = new Framework();
        private readonly Assembly controls = Assembly.Load("X3000_MotionControlUI");
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 240 };
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
        }

        public HostForm()
        {
            string root = "/" + framework.Document.DocumentElement.Name + "[1]/";
            Text = "Host: " + framework.Document.DocumentElement.Name;
            Size = new Size(1400, 900);
            framework.Ask = (text, caption, flags) => (int)MessageBox.Show(this, text, caption, (MessageBoxButtons)(flags & 0xF), (MessageBoxIcon)(flags & 0xF0));
            // The controller runs its EtherCAT network: the master goes to Operational.
            framework.Master.OnlineConnect();
            framework.Master.SetMasterState(ECATMasterState.Operational);
            framework.Master.OnlineDisconnect();

            AddWindow("Axes", "MainMotionWinForm", root + "motionD[1]/");
            XmlNodeList axes = framework.Document.SelectNodes(root + "motionD[1]/Axis_D");
            for (int i = 1; i <= axes.Count; i++)
            {
                AddWindow(((XmlElement)axes[i - 1]).GetAttribute("caption"), "Motion_Control_Winform", root + "motionD[1]/Axis_D[" + i + "]/");
            }
            string cam = root + "ECAM_D[1]";
            string camName = framework.DataGet(cam + "/@caption", 0);
            AddWindow(camName, "ECamWinform", cam);
            AddWindow(camName + " properties", "EcamCaption", cam);
            AddWindow(camName + " rotary cut", "RotaryCutCamForm", cam + "/");
            string group = root + "GroupAxes_D[1]";
            AddWindow(framework.DataGet(group + "/@caption", 0), "GroupAxesWinform", group);

            tree.NodeMouseDoubleClick += (sender, e) => Open(e.Node.Text, (string[])e.Node.Tag);
            tabs.SelectedIndexChanged += (sender, e) => framework.CurrentWindow = tabs.SelectedTab == null ? "" : tabs.SelectedTab.Name;
            Button close = new Button { Text = "Close window", Dock = DockStyle.Top };
            close.Click += (sender, e) => { if (tabs.SelectedTab != null) CloseWindow(tabs.SelectedTab); };
            FormClosing += (sender, e) => { while (tabs.TabPages.Count > 0) CloseWindow(tabs.TabPages[0]); };
            Controls.Add(tabs);
            Controls.Add(close);
            Controls.Add(tree);
        }

        private void AddWindow(string title, string className, string path)
        {
            if (controls.GetType("X3000_MotionControlUI." + className) != null)
            {
                tree.Nodes.Add(new TreeNode(title) { Tag = new[] { className, path } });
            }
        }

        private void Open(string title, string[] window)
        {
            Type type = controls.GetType("X3000_MotionControlUI." + window[0]);
            string path = window[1];
            try
            {
                if (window[0] == "RotaryCutCamForm")
                {
                    // The viewer reads the cam editor's grid: the open editor's, else one made as for its tab.
                    string cam = path.TrimEnd('/');
                    object editor;
                    if (!framework.Windows.TryGetValue(cam, out editor))
                    {
                        editor = Activator.CreateInstance(controls.GetType("X3000_MotionControlUI.ECamWinform"));
                        ((dynamic)editor).Init(framework);
                        ((dynamic)editor).SetData(cam);
                    }
                    ((Form)Activator.CreateInstance(type, ((dynamic)editor).dataGridView1, framework, path)).Show(this);
                    return;
                }
                if (tabs.TabPages.ContainsKey(path) && window[0] != "EcamCaption")
                {
                    tabs.SelectedTab = tabs.TabPages[path];
                    return;
                }
                dynamic control = Activator.CreateInstance(type);
                control.Init(framework);
                if (window[0] == "EcamCaption")
                {
                    Form dialog = new Form { Text = title, ClientSize = ((Control)control).Size };
                    dialog.Controls.Add((Control)control);
                    control.SetData(path);
                    dialog.FormClosed += (sender, e) => control.OnClose(title);
                    dialog.ShowDialog(this);
                    return;
                }
                TabPage page = new TabPage(title) { Name = path };
                ((Control)control).Dock = DockStyle.Fill;
                page.Controls.Add((Control)control);
                tabs.TabPages.Add(page);
                framework.Windows[path] = control;
                tabs.SelectedTab = page;
                framework.CurrentWindow = path;
                control.SetData(path);
            }
            catch (Exception ex)
            {
                framework.Windows.Remove(path);
                tabs.TabPages.RemoveByKey(path);
                MessageBox.Show(this, ex.ToString(), title);
            }
        }

        private void CloseWindow(TabPage page)
        {
            object control;
            if (framework.Windows.TryGetValue(page.Name, out control))
            {
                framework.Windows.Remove(page.Name);
                ((dynamic)control).OnClose(page.Name);
            }
            tabs.TabPages.Remove(page);
        }
    }
}
