/*
 * Handles edits to the cam point grid. Outside a load, an edited cell is checked against its
 * neighbours or the slave range, then rounded and passed to Line_deal. It is then written to the
 * matching point attribute in the framework data store, and the point list and gid are rebuilt.
 * While ECAM_Load_Flag is set, only column 6 edits go on, to CurveSpeed_dV_dA_dJ. When
 * DragPoint_flag is 1, Line_deal and Getgid are skipped on the nested CellValueChanged events that
 * this code's own cell writes raise.
 */
using System;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
	public partial class ECamWinform : UserControl
	{
		private void DataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				// With no data interface, or during a load, nothing is validated or stored.
				if (m_BNFrameworkIntf == null || ECAM_Load_Flag)
				{
					if (m_BNFrameworkIntf != null && e.ColumnIndex == 6)
					{
						CurveSpeed_dV_dA_dJ(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, e.RowIndex);
					}
				}
				else
				{
					// A master position must lie strictly between its neighbours' master
					// positions, else the previous value is restored. The first and last rows
					// have one neighbour.
					if (colums_data == 1)
					{
						// These checks use rows_data and colums_data rather than e's indices. A
						// rejected value is put back from last_cell_data, and that write raises
						// this event again.
						string value = rows_data > 0 ? Convert.ToString(dataGridView1.Rows[rows_data - 1].Cells[colums_data].Value) : null;
						string value2 = rows_data < dataGridView1.RowCount - 1 ? Convert.ToString(dataGridView1.Rows[rows_data + 1].Cells[colums_data].Value) : null;
						string value3 = Convert.ToString(dataGridView1.Rows[rows_data].Cells[colums_data].Value);
						// For example, with neighbours 10 and 20, the values 10 and 20 are both
						// rejected and 15 is kept.
						if ((value2 != null && Convert.ToDouble(value3) >= Convert.ToDouble(value2)) || (value != null && Convert.ToDouble(value3) <= Convert.ToDouble(value)))
						{
							dataGridView1.Rows[rows_data].Cells[colums_data].Value = last_cell_data;
							return;
						}
					}
					if (colums_data == 2)
					{
						string slaveEnd = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveEnd", 0);
						string slaveStart = m_BNFrameworkIntf.DataGet(m_datapath + "ECAM_From/@SlaveStart", 0);
						string value4 = Convert.ToString(dataGridView1.Rows[rows_data].Cells[colums_data].Value);
						// The slave value may equal either bound: with SlaveStart 0 and SlaveEnd
						// 360, 360 is kept and 400 is restored.
						if (Convert.ToDouble(value4) < Convert.ToDouble(slaveStart) || Convert.ToDouble(value4) > Convert.ToDouble(slaveEnd))
						{
							dataGridView1.Rows[rows_data].Cells[colums_data].Value = last_cell_data;
							return;
						}
					}
					if (e.ColumnIndex != dataGridView1.ColumnCount - 1)
					{
						// The value is parsed as single precision before rounding to 8 places, and
						// the last column is skipped.
						double rounded = Math.Round((double)Convert.ToSingle(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value), 8);
						// Written only when that changes the value: .NET raises CellValueChanged then only, Mono on
						// every write.
						if (!rounded.Equals(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value))
						{
							// Equals on a double is false for a cell holding a string or a float,
							// so such a cell is always replaced by the double.
							dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = rounded;
						}
					}
					if (!deal_line_flag && DragPoint_flag == 0)
					{
						Line_deal(e.RowIndex, e.ColumnIndex);
					}
					switch (e.ColumnIndex)
					{
					case 1:
					{
						// Point indices in the data path are 1-based, so grid row 0 maps to
						// point[1]. Columns 1 to 5 store dX, dY, dV, dA and dJ.
						string path8 = m_datapath + "ECAM_Points/point[" + (e.RowIndex + 1) + "]/@dX";
						m_BNFrameworkIntf.DataSet(path8, 0, dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						break;
					}
					case 2:
					{
						string path6 = m_datapath + "ECAM_Points/point[" + (e.RowIndex + 1) + "]/@dY";
						m_BNFrameworkIntf.DataSet(path6, 0, dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						break;
					}
					case 3:
					{
						string path4 = m_datapath + "ECAM_Points/point[" + (e.RowIndex + 1) + "]/@dV";
						m_BNFrameworkIntf.DataSet(path4, 0, dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						break;
					}
					case 4:
					{
						string path2 = m_datapath + "ECAM_Points/point[" + (e.RowIndex + 1) + "]/@dA";
						m_BNFrameworkIntf.DataSet(path2, 0, dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						break;
					}
					case 5:
					{
						string path = m_datapath + "ECAM_Points/point[" + (e.RowIndex + 1) + "]/@dJ";
						m_BNFrameworkIntf.DataSet(path, 0, dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						break;
					}
					case 6:
					{
						// Nothing is stored for the type if Detect_B_SPLINE_Selected returns
						// false.
						if (!Detect_B_SPLINE_Selected(e.RowIndex))
						{
							return;
						}
						CurveSpeed_dV_dA_dJ(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, e.RowIndex);
						Detect_LINE_Selected(e.RowIndex, e.ColumnIndex);
						string path5 = m_datapath + "ECAM_Points/point[" + (e.RowIndex + 1) + "]/@type";
						m_BNFrameworkIntf.DataSet(path5, 0, dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
						break;
					}
					}
					// After the store, the point list is rebuilt from the grid, and Getgid runs
					// only while DragPoint_flag is 0.
					if (!ECAM_Load_Flag)
					{
						DataGridViewConverToPointF_List();
						if (DragPoint_flag == 0)
						{
							Getgid();
						}
					}
				}
			}
		}

		private void Detect_LINE_Selected(int rowIndex, int columnIndex)
		{
			// This applies only when the last row is set to LINE. It reads the row above, so the
			// edited row must not be the first.
			if (dataGridView1.Rows[rowIndex].Cells[columnIndex].Value.ToString() == Curve_Type.LINE && rowIndex == dataGridView1.RowCount - 1)
			{
				// Set to 1 so the two cell writes below, which raise this event again, skip
				// Line_deal and Getgid.
				DragPoint_flag = 1;
				double k = Convert.ToSingle(dataGridView1.Rows[rowIndex - 1].Cells[3].Value);
				double xi = Convert.ToSingle(dataGridView1.Rows[rowIndex - 1].Cells[1].Value);
				double xi1 = Convert.ToSingle(dataGridView1.Rows[rowIndex].Cells[1].Value);
				double yi = Convert.ToSingle(dataGridView1.Rows[rowIndex - 1].Cells[2].Value);
				// The previous row's dV is the slope: with dV 2, previous point (10, 5) and x 15,
				// y = 2*(15-10)+5 = 15.
				double yi1 = k * (xi1 - xi) + yi;
				dataGridView1.Rows[rowIndex].Cells[2].Value = yi1;
				// The dV is copied down so the line keeps the same slope.
				dataGridView1.Rows[rowIndex].Cells[3].Value = dataGridView1.Rows[rowIndex - 1].Cells[3].Value;
				DragPoint_flag = 0;
			}
		}
	}
}
