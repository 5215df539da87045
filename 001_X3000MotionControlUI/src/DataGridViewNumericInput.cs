/*
 * Restricts one DataGridView cell to numeric text of a chosen kind by attaching three event
 * handlers to the grid. Key presses in that cell's editing TextBox are filtered down to digits and
 * the signs and separators the kind allows. On validation the edited text goes through
 * IsValidInput; a failure rolls back the edit, shows the text from GetErrorMessage and cancels the
 * validation. Each call attaches its own set of grid handlers.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace X3000_MotionControlUI
{
    public static class DataGridViewNumericInput
    {
        // 设置特定DataGridView单元格的数字验证
        public static void SetNumericValidation(DataGridView dataGridView, int columnIndex, int rowIndex, NumericInputType inputType)
        {
            // If the grid is null, the column index is out of range or the row index is past the
            // last row, the method returns before attaching anything, so the call has no effect.
            if (dataGridView == null || columnIndex < 0 || columnIndex >= dataGridView.Columns.Count ||
                rowIndex >= dataGridView.RowCount)
                return;

            // 验证特定单元格的输入
            dataGridView.CellValidating += (sender, e) =>
            {
                // This handler runs for every cell in the grid. Only the cell captured by this
                // call is checked, against the inputType captured with it.
                if (e.ColumnIndex == columnIndex && e.RowIndex == rowIndex)
                {
                    var cell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    // EditedFormattedValue is the text still in the editor rather than the
                    // committed value, so the check sees what was typed. Null or empty text is
                    // accepted so the cell can be cleared.
                    string value = cell.EditedFormattedValue?.ToString();

                    if (!string.IsNullOrEmpty(value))
                    {
                        if (!IsValidInput(value, inputType))
                        {
                            // CancelEdit restores the cell's previous value before the message
                            // appears, and setting e.Cancel keeps the current cell from moving.
                            dataGridView.CancelEdit();
                            MessageBox.Show(GetErrorMessage(inputType));
                            e.Cancel = true;
                        }
                    }
                }
            };

            // 当单元格编辑完成时清除错误状态
            dataGridView.CellEndEdit += (sender, e) =>
            {
                if (e.ColumnIndex == columnIndex && e.RowIndex == rowIndex)
                {
                    dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = string.Empty;
                }
            };

            // 限制特定单元格的输入为数字
            KeyPressEventHandler keyPressHandler = null;
            // The handler variable lives outside this lambda so that the filter attached in one
            // editing session can be detached in the next.
            dataGridView.EditingControlShowing += (sender, e) =>
            {
                // The grid reuses its editing TextBox across cells, so the previous filter is
                // removed first; otherwise it would keep blocking keys in other cells.
                if (e.Control is TextBox editingBox)
                    editingBox.KeyPress -= keyPressHandler;
                if (dataGridView.CurrentCell.ColumnIndex == columnIndex &&
                    dataGridView.CurrentCell.RowIndex == rowIndex &&
                    e.Control is TextBox textBox)
                {
                    keyPressHandler = (s, ke) =>
                    {
                        // Control keys such as Backspace, and all digits, always pass. For
                        // PositiveInteger no case matches, so '-' and '.' are both swallowed.
                        // Where '-' is allowed, its position is not checked here; that is left to
                        // validation.
                        if (!char.IsControl(ke.KeyChar) && !char.IsDigit(ke.KeyChar))
                        {
                            bool allowCharacter = false;

                            switch (inputType)
                            {
                                case NumericInputType.NegativeInteger:
                                case NumericInputType.PositiveOrNegativeInteger:
                                    // 允许负号用于负整数
                                    allowCharacter = (ke.KeyChar == '-');
                                    break;

                                // Both '.' and ',' pass because IsValidInput turns commas into
                                // points. '-' passes for every kind in this group except
                                // PositiveFloat.
                                case NumericInputType.PositiveFloat:
                                case NumericInputType.NegativeFloat:
                                case NumericInputType.PositiveOrNegativeFloat:
                                case NumericInputType.AnyNumber:
                                    // 允许小数点
                                    allowCharacter = (ke.KeyChar == '.' || ke.KeyChar == ',' ||
                                        (ke.KeyChar == '-' && inputType != NumericInputType.PositiveFloat));
                                    break;
                            }

                            if (!allowCharacter)
                            {
                                ke.Handled = true;
                            }
                        }
                    };
                    textBox.KeyPress += keyPressHandler;
                }
            };
        }

        // 数字验证方法
        private static bool IsValidInput(string input, NumericInputType inputType)
        {
            // Blank input counts as valid, which matches the empty-text skip in the validating
            // handler.
            if (string.IsNullOrWhiteSpace(input))
                return true;

            // 替换逗号为点（考虑国际化）
            input = input.Replace(",", ".");

            // 尝试解析为数字
            if (!double.TryParse(input, out double numericValue))
                return false;

            // 根据规则验证
            switch (inputType)
            {
                // The integer kinds need both the parsed sign and the regex. For example, "3.5"
                // parses to 3.5, which is greater than 0, but it fails IsInteger, so
                // PositiveInteger rejects it. "0" fails both the positive and the negative kind.
                case NumericInputType.PositiveInteger:
                    return (numericValue > 0 && IsInteger(input));

                case NumericInputType.NegativeInteger:
                    return (numericValue < 0 && IsInteger(input));

                case NumericInputType.PositiveOrNegativeInteger:
                    return IsInteger(input);

                // The float kinds check only the sign, so "2" also passes PositiveFloat, and 0
                // passes neither sign kind.
                case NumericInputType.PositiveFloat:
                    return numericValue > 0;

                case NumericInputType.NegativeFloat:
                    return numericValue < 0;

                case NumericInputType.PositiveOrNegativeFloat:
                    return true;

                case NumericInputType.AnyNumber:
                    return true;

                default:
                    return false;
            }
        }

        // 检查是否为整数
        private static bool IsInteger(string input)
        {
            // Accepts an optional leading minus followed by one or more digits. Because commas
            // were already replaced, "1,0" arrives as "1.0" and is not an integer.
            return Regex.IsMatch(input, @"^-?\d+$");
        }

        // 获取错误消息
        private static string GetErrorMessage(NumericInputType inputType)
        {
            // Unknown enum values get the generic message in the default branch.
            switch (inputType)
            {
                case NumericInputType.PositiveInteger:
                    return "请输入正整数";

                case NumericInputType.NegativeInteger:
                    return "请输入负整数";

                case NumericInputType.PositiveOrNegativeInteger:
                    return "请输入整数";

                case NumericInputType.PositiveFloat:
                    return "请输入正浮点数";

                case NumericInputType.NegativeFloat:
                    return "请输入负浮点数";

                case NumericInputType.PositiveOrNegativeFloat:
                    return "请输入浮点数";

                case NumericInputType.AnyNumber:
                    return "请输入数字";

                default:
                    return "输入值无效";
            }
        }
    }
}
