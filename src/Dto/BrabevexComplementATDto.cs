using System.Data;

using Brabevex.Collections;
using Brabevex.Message;
using Brabevex.Context;

namespace Brabevex.Dto
{
    /// <summary>
    /// Carries the reason code and note for a change transaction, moved to and from a one-row
    /// DataTable.
    /// </summary>
    public class BrabevexComplementATDto
    {
        private int brabevexReason = 0;
        private string brabevexObs = "";

        #region	Accessors and Modifiers

        public void Clear()
        {
            brabevexReason = 0;
            brabevexObs = "";
        }

        public int Reason
        {
            get { return brabevexReason; }
            set { brabevexReason = value; }
        }

        public string Obs
        {
            get { return brabevexObs; }
            set { brabevexObs = value; }
        }

        /// <summary>
        /// A tabela Result do BrabevexActionStatement contem todo
        /// o resultado associado a operação realizada.
        /// A tabela BrabevexReasonAT mantem informações sobre
        /// a Transação de Alteração que está sendo executada.
        /// </summary>
        /// <returns>tabela </returns>
        public DataTable MountReasonATTable()
        {
            DataTable table = null;
            DataColumn column;
            DataRow row;

            // A reason of zero or less means none; the method then returns null instead of a
            // table.
            if (Reason > 0)
            {
                table = new DataTable("BrabevexReasonAT");

                column = new DataColumn();
                column.ColumnName = "ReasonAT";
                column.ReadOnly = false;
                column.Unique = true;
                column.AutoIncrement = false;
                column.DataType = System.Type.GetType("System.String");
                // The reason is stored as text of at most 3 characters, so codes above 999 break
                // the column limit.
                column.MaxLength = 3;
                // Add column 1 to the DataColumnCollection.
                table.Columns.Add(column);

                // Create second column.
                column = new DataColumn();
                column.ColumnName = "Obs";
                column.ReadOnly = false;
                column.Unique = false;
                column.AutoIncrement = false;
                column.DataType = System.Type.GetType("System.String");
                // Add column to the DataColumnCollection.
                table.Columns.Add(column);

                // Create new DataRow objects and add to DataTable.
                row = table.NewRow();

                row["ReasonAT"] = System.Convert.ToString(Reason);
                row["Obs"] = System.Convert.ToString(Obs);
                table.Rows.Add(row);
            }

            return table;
        }

        public static BrabevexComplementATDto MountComplementAT(DataTable table)
        {
            BrabevexComplementATDto complement = null;

            // Only a table named "BrabevexReasonAT" with rows is accepted; otherwise null. Only the
            // first row is read.
            if ((table.TableName == "BrabevexReasonAT") && (table.Rows.Count > 0))
            {
                DataRow row = table.Rows[0];
                complement = new BrabevexComplementATDto();
                // Converts the stored text back to int, undoing MountReasonATTable.
                complement.Reason = System.Convert.ToInt32(row["ReasonAT"]);
                complement.Obs = System.Convert.ToString(row["Obs"]);
            }
            return complement;
        }
        #endregion
    } // BrabevexComplementATDto
} // Brabevex.Dto
