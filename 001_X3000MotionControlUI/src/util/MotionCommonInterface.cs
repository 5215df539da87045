/*
 * Wraps a framework object, bound at run time and held in m_BNFrameworkIntf, that the class uses
 * for XML node selection and text translation. Each translation goes through the framework
 * function "MOTION.Translate_Csharp", called either on the stored object or on one passed in.
 * Tanslate_Control walks a WinForms control tree depth-first and rewrites captions, combo items,
 * tab titles and grid headers with translated text, so m_BNFrameworkIntf must be assigned before
 * it runs.
 */
using System;

using System.Collections.Generic;



using System.Windows.Forms;





namespace X3000_MotionControlUI.util

{
    class  MotionCommonInterface

    {
        public dynamic m_BNFrameworkIntf = null ;




        /// <summary>
        /// Returns null when no framework object is set. Otherwise only the last "/" character is
        /// removed before the query, so "root/node/" becomes "root/node" and "a/b/c" becomes
        /// "a/bc"; a path with no "/" makes LastIndexOf return -1 and Remove throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public object m_dataPathGetNodelist(string m_dataPath)

        {

            if(m_BNFrameworkIntf==null)

            {

                return null;

            }

            

            string dataPathSub = m_dataPath.Remove(m_dataPath.LastIndexOf("/"), 1);





            return m_BNFrameworkIntf.SelectNodesXML(dataPathSub);

        }

        /// <summary>
        /// Calls the framework object passed as Fram, so it works even when m_BNFrameworkIntf is
        /// not set on this instance.
        /// </summary>
        public string TranslateCH_BNFrame(string str, dynamic Fram)

        {


            return Fram.CallFunction("MOTION.Translate_Csharp", str);

        }

        public string TranslateCH(string str)
        {


            return m_BNFrameworkIntf.CallFunction("MOTION.Translate_Csharp", str);
        }



        public  void Tanslate_Control(Control  control)

        {

            foreach (Control init_control in control.Controls)
            {

                if (init_control is Label )
                {
                    Label label_temp = (Label)init_control;



                    // The continue also skips the later checks for this label, including the
                    // recursion into its children.
                    if (label_temp.Text == "Unit")

                    {

                        continue;

                    }



                    label_temp.Text = TranslateCH(label_temp.Text);

                }


                if (init_control is comBoBoxEx)

                {

                    comBoBoxEx comBoBoxEx_temp = (comBoBoxEx)init_control;



                    for (int i = 0; i < comBoBoxEx_temp.Items.Count; i++)
                    {

                        string item_text =  comBoBoxEx_temp.GetItemText(comBoBoxEx_temp.Items[i]);



                        item_text = TranslateCH(item_text);



                        // Each item is replaced by its translated string, so item objects that are
                        // not strings become plain strings after this pass.
                        comBoBoxEx_temp.Items[i] = item_text;


                    }

                }



                if (init_control is TabControl)

                {

                    TabControl tabControl_temp = (TabControl)init_control;



                    // Only the tab titles are set here; the controls on each page are reached by
                    // the recursion below, because TabPages are also in the TabControl's Controls
                    // collection.
                    for (int i = 0; i < tabControl_temp.TabPages.Count; i++)
                    {


                        tabControl_temp.TabPages[i].Text = TranslateCH(tabControl_temp.TabPages[i].Text);


                    }

                }



                if(init_control is RadioButton)

                {



                    init_control.Text = TranslateCH(init_control.Text);


                }


                if (init_control is CheckBox)

                {

                    init_control.Text = TranslateCH(init_control.Text);


                }

                if(init_control is GroupBox)

                {


                    init_control.Text = TranslateCH(init_control.Text);


                }



                if (init_control is Button)

                {


                    init_control.Text = TranslateCH(init_control.Text);


                }



                if (init_control is DataGridView)

                {


                    DataGridView dataGridView_temp = (DataGridView)init_control;



                    for (int i = 0; i < dataGridView_temp.Columns.Count; i++)

                    {

                        string Header_Name = dataGridView_temp.Columns[i].HeaderText;

                        Header_Name = TranslateCH(Header_Name);



                        dataGridView_temp.Columns[i].HeaderText = Header_Name;

                    }



                }



                // Recursion runs after the control's own text is set, giving a parent-before-child
                // order.
                if (init_control.Controls.Count > 0)

                {

                    Tanslate_Control(init_control);

                }



            }
        }




    }



}
