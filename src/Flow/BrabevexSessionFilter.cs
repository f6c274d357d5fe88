using System;

using System.Data;
using Brabevex.Primitive;

namespace Brabevex.Flow
{
	#region brabevexSessionFilter

	/// <summary>
	/// Class that implements a general purpose filter used by Brabevex.
	/// </summary>
	public class BrabevexSessionFilter
	{
		#region Variaveis Internas

		/// <summary>
		/// Filter rows; the constructors always rename this table to "Filter".
		/// </summary>
		private DataTable brabevexFilterTable = null;

		#endregion

		#region Construtores

		/// <summary>
		/// Cria um Filtro Brabevex. 
		/// </summary>
		public BrabevexSessionFilter()
		{
			// The full layout is used because the instance Add methods write the level and EType
			// columns.
			brabevexFilterTable = MountFilterTable(true);
			AjustTableName();
		}

		/// <summary>
		/// Cria um Filtro de POA's a partir de um DataTable
		/// </summary>
		/// <param name="filterTable">Tabela que contém o Filtro.</param>
		public BrabevexSessionFilter(DataTable filterTable)
		{
			// The table passed in is used as it is and renamed, so it must already have the full
			// column layout if Add is called on it.
			brabevexFilterTable = filterTable;
			AjustTableName();
		}

		private void AjustTableName()
		{
			brabevexFilterTable.TableName = "Filter";
		}

		public void Dispose()
		{
			// Only drops the reference; the table itself is still held by any other code that has
			// it.
			brabevexFilterTable = null;
		}

		#endregion

		#region Propriedades

		/// <summary>
		/// Retorna a DataTable com o Filtro.
		/// </summary>
		public DataTable BrabevexFilterTable
		{
			get
			{
				return brabevexFilterTable;
			}
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Adiciona um campo do tipo EQUAL ao filtro.
		/// </summary>
		/// <param name="filterName">Nome do campo utilizado no filtro.</param>
		/// <param name="filterEType">Tipo do campo.</param>
		/// <param name="vl">Informação que deve ser preenchida na propriedadePk e na nova linha do DataTable.</param>
		public void Add(string filterName, BRABEVEX_PROPERTY_ETYPE filterEType, object vl)
		{
			// A plain equality item with no logical or comparison operator.
			Add("", filterName, filterEType, "", vl);
		}

		/// <summary>
		/// Adiciona um campo do tipo EQUAL ao filtro.
		/// </summary>
		/// <param name="logicOp">Operador lógico usado no filtro. Deve ser 'AND' ou 'OR'.</param>
		/// <param name="filterName">Nome do campo utilizado no filtro.</param>
		/// <param name="filterEType">Tipo do campo.</param>
		/// <param name="compareOp">Operador de comparação.</param>
		/// <param name="vl">Informação que deve ser preenchida na propriedade Pk e na nova linha do DataTable.</param>
		public void Add(string logicOp, string filterName, BRABEVEX_PROPERTY_ETYPE filterEType, string compareOp, object vl)
		{
			// Zero levels and row zero give an item with no parentheses.
			Add((short)0, logicOp, (short)0, filterName, filterEType, compareOp, vl, (short)0);
		}

		/// <summary>
		/// Cria um filtro no formato Brabevex.
		/// </summary>
		/// <param name="thisOpenLevel">Nível onde devem ser contabilizados os parênteses abertos deste item.</param>
		/// <param name="preCloseLevel">Nível onde devem ser computados os parênteses fechados precedentes a este item.</param>
		/// <param name="logicOp">Operador lógico deste item do filtro.</param>
		/// <param name="filterName">Nome do campo do filtro.</param>
		/// <param name="filterEType">Tipo do campo do filtro.</param>
		/// <param name="compareOp">Operador de comparacao.</param>
		/// <param name="vl">Valor do filtro.</param>
		/// <param name="thisCloseLevel">Nível onde devem ser contabilizados os parênteses fechados deste item.</param>
		public void Add(short preCloseLevel, string logicOp, short thisOpenLevel, string filterName, BRABEVEX_PROPERTY_ETYPE filterEType, string compareOp, object vl, short thisCloseLevel)
		{
			// A row id of -1 marks items added through the instance methods.
			CreateSimpleFilter(preCloseLevel, -1, logicOp, thisOpenLevel, filterName, Convert.ToInt16(filterEType), compareOp, vl, thisCloseLevel, brabevexFilterTable);
		}		

		#endregion

		#region Métodos Estáticos

		/// <summary>
		/// Retorna uma DataTable com o formato de Filtro.
		/// Filtro Simplificado
		/// </summary>
		/// <returns>DataTable com as colunas necessárias para Montar o Filtro no formato Brabevex.</returns>
		public static DataTable MountFilterTable()
		{
			// The simplified layout has no PreCloseLevel, ThisOpenLevel, EType or ThisCloseLevel
			// columns.
			return MountFilterTable(false);
		}

		/// <summary>
		/// Retorna uma DataTable com o formato de Filtro.
		/// </summary>
		/// <param name="indFull">Retorna uma DataTable Completa ou Simplificada.</param>
		/// <returns>DataTable com as colunas necessárias para Montar o Filtro no formato Brabevex.</returns>
		public static DataTable MountFilterTable(bool indFull)
		{
			//Cria a tabela do filtro.
			DataTable filterTable = new DataTable("BrabevexField");

			//Cria a colunas Autoid que possuirá a chave primária da tabela.
			DataColumn dataColumn = new DataColumn();
			dataColumn.ColumnName = "AutoId";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = true;
			// AutoId auto-increments and is the primary key, so each added row gets a distinct id.
			dataColumn.AutoIncrement = true;
			dataColumn.DataType = Type.GetType("System.Int32");
			filterTable.Columns.Add(dataColumn);

			// The level and EType columns exist only in the full layout; writing them on a
			// simplified table throws.
			if(indFull)
			{
				//Cria a coluna PreCloseLevel.
				dataColumn = new DataColumn();
				dataColumn.ColumnName = "PreCloseLevel";
				dataColumn.ReadOnly = false;
				dataColumn.Unique = false;
				dataColumn.AutoIncrement = false;
				dataColumn.AllowDBNull = false;
				dataColumn.DataType = Type.GetType("System.Int16");
				dataColumn.DefaultValue = 0;
				filterTable.Columns.Add(dataColumn);
			}

			//Cria a comluna de Operador Lógico do filtro.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "LOp";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.MaxLength = 10;
			dataColumn.DefaultValue = "";
			filterTable.Columns.Add(dataColumn);

			if(indFull)
			{
				//Cria a coluna ThisOpenLevel.
				dataColumn = new DataColumn();
				dataColumn.ColumnName = "ThisOpenLevel";
				dataColumn.ReadOnly = false;
				dataColumn.Unique = false;
				dataColumn.AutoIncrement = false;
				dataColumn.AllowDBNull = false;
				dataColumn.DataType = Type.GetType("System.Int16");
				dataColumn.DefaultValue = 0;
				filterTable.Columns.Add(dataColumn);
			}

			//Cria a coluna que possuirá o número da linha do formulário da POA.
			dataColumn = new DataColumn();
			// Row has no default and does not allow null, so every row must set it.
			dataColumn.ColumnName = "Row";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.AllowDBNull = false;
			dataColumn.DataType = Type.GetType("System.Int32");
			filterTable.Columns.Add(dataColumn);

			//Cria a coluna do Campo do Filtro.
			dataColumn = new DataColumn();
			// Field does not allow null, and text longer than 35 characters is rejected by
			// MaxLength.
			dataColumn.ColumnName = "Field";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.AllowDBNull = false;
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.MaxLength = 35;
			filterTable.Columns.Add(dataColumn);

			//Cria a coluna Label da tabela, que possuirá o valor a ser exibido na 
			//Lis box do lookup.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "Label";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.MaxLength = 50;
			filterTable.Columns.Add(dataColumn);

			//Cria a coluna onde ficará a descrição.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "Source";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.MaxLength = 35;
			filterTable.Columns.Add(dataColumn);

			if(indFull)
			{
				//Cria a coluna EType.
				dataColumn = new DataColumn();
				dataColumn.ColumnName = "EType";
				dataColumn.ReadOnly = false;
				dataColumn.Unique = false;
				dataColumn.AutoIncrement = false;
				dataColumn.AllowDBNull = false;
				dataColumn.DataType = Type.GetType("System.Int16");
				// EType defaults to 2 when CreateSimpleFilter is given a value of zero or less.
				dataColumn.DefaultValue = 2;
				filterTable.Columns.Add(dataColumn);
			}

			//Cria a coluna que conterá o operador de comparação.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "COp";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.MaxLength = 10;
			dataColumn.DefaultValue = "";
			filterTable.Columns.Add(dataColumn);

			//Cria a coluna que possuirá a chave primária do campo.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "PK";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			// PK is typed as object so that any key value can be stored.
			dataColumn.DataType = Type.GetType("System.Object");
			filterTable.Columns.Add(dataColumn);

			//Cria a coluna que possuirá a informação digitada pelo usuário,
			//no formato do elementos.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "EK";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			filterTable.Columns.Add(dataColumn);

			//Cria a coluna que possuirá a informação digitada pelo usuário,
			//no formato do elementos perform. Será utilizado na atribuição
			//a uma propriedade Pk de um objeto de campo.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "EK_PF";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			filterTable.Columns.Add(dataColumn);

			//Cria a coluna que possuirá o Perform da informação digitada
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "PF";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			filterTable.Columns.Add(dataColumn);

			//Informa se o Filtro na linha é fixo, ou seja, não pode ser alterado.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "Fixed";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.Boolean");
			filterTable.Columns.Add(dataColumn);

			//Informa formulário da POA onde o usuários pode alterar o filtro.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "Owner";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.MaxLength = 150;
			filterTable.Columns.Add(dataColumn);

			//Informa o caminho do LIK onde o usuários pode alterar o filtro.
			dataColumn = new DataColumn();
			dataColumn.ColumnName = "OwnerLink";
			dataColumn.ReadOnly = false;
			dataColumn.Unique = false;
			dataColumn.AutoIncrement = false;
			dataColumn.DataType = Type.GetType("System.String");
			dataColumn.MaxLength = 35;
			filterTable.Columns.Add(dataColumn);

			if(indFull)
			{
				//Cria a coluna ThisCloseLevel.
				dataColumn = new DataColumn();
				dataColumn.ColumnName = "ThisCloseLevel";
				dataColumn.ReadOnly = false;
				dataColumn.Unique = false;
				dataColumn.AutoIncrement = false;
				dataColumn.AllowDBNull = false;
				dataColumn.DataType = Type.GetType("System.Int16");
				dataColumn.DefaultValue = 0;
				filterTable.Columns.Add(dataColumn);
			}

			// The primary key is set after all columns are added.
			DataColumn[] dataColumns = new DataColumn[1];
			dataColumns[0] = filterTable.Columns["AutoId"];
			filterTable.PrimaryKey = dataColumns;
			dataColumns=null;
			return filterTable;
		}

		/// <summary>
		/// Cria um filtro simples.
		/// </summary>
		/// <param name="rowId">Numero da linha no formulário da POA.</param>
		/// <param name="fieldName">Nome do campo do filtro.</param>
		/// <param name="vl">Valor do filtro.</param>
		/// <param name="filterTable">Tabela onde deverá ser incluída a linha de filtro.</param>
		public static void CreateSimpleFilter(int rowId, string fieldName, object vl, DataTable filterTable)
		{
			CreateSimpleFilter(rowId, "", fieldName, "", vl, filterTable);
		}

		/// <summary>
		/// Cria um filtro no formato Brabevex.
		/// </summary>
		/// <param name="rowId">Número da linha no formulário da POA</param>
		/// <param name="logicOp">Operador lógico deste item do filtro.</param>
		/// <param name="fieldName">Nome do campo do filtro.</param>
		/// <param name="compareOp">Operador de comparacao.</param>
		/// <param name="vl">Valor do filtro.</param>
		/// <param name="filterTable">Tabela onde deverá ser incluída a linha de filtro.</param>
		public static void CreateSimpleFilter(int rowId, string logicOp, string fieldName, string compareOp, object vl, DataTable filterTable)
		{
			CreateSimpleFilter((short)-1, rowId, logicOp, (short)-1, fieldName, (short)-1, compareOp, vl, (short)-1, filterTable);
		}

		/// <summary>
		/// Cria um filtro no formato Brabevex.
		/// </summary>
		/// <param name="thisOpenLevel">Nível onde devem ser contabilizados os parênteses abertos deste item.</param>
		/// <param name="preCloseLevel">Nível onde devem ser computados os parênteses fechados precedentes a este item.</param>
		/// <param name="rowId">Número da linha no formulário da POA</param>
		/// <param name="logicOp">Operador lógico deste item do filtro.</param>
		/// <param name="fieldName">Nome do campo do filtro.</param>
		/// <param name="fieldEType">Tipo do campo do filtro.</param>
		/// <param name="compareOp">Operador de comparacao.</param>
		/// <param name="vl">Valor do filtro.</param>
		/// <param name="thisCloseLevel">Nível onde devem ser contabilizados os parênteses fechados deste item.</param>
		/// <param name="filterTable">DataTable onde deverá ser incluída a linha de filtro.</param>
		public static void CreateSimpleFilter(short preCloseLevel, int rowId, string logicOp, short thisOpenLevel, string fieldName, short fieldEType, string compareOp, object vl, short thisCloseLevel, DataTable filterTable)
		{
			DataRow filterRow = filterTable.NewRow();
			// Negative levels, passed by the static overloads, leave the column unwritten, which
			// is what makes those overloads work on simplified tables.
			if(preCloseLevel >= 0)
				filterRow["PreCloseLevel"] = preCloseLevel;
			filterRow["Row"] = rowId;

			if (logicOp != null && logicOp.Length > 0)
				filterRow["LOp"] = logicOp;

			if (thisOpenLevel >= 0)
				filterRow["ThisOpenLevel"] = thisOpenLevel;

			filterRow["Field"] = fieldName;

			// Zero or a negative EType keeps the column default of 2.
			if (fieldEType > 0)
				filterRow["EType"] = fieldEType;

			// Label and Source both take the field name, so names above 35 characters fail on
			// Source even though Label allows 50.
			filterRow["Label"] = fieldName;
			filterRow["Source"] = fieldName;

			if (compareOp != null && compareOp.Length > 0)
				filterRow["COp"] = compareOp;

			// The same value goes into PK, EK, EK_PF and PF; a value of a different type is stored
			// in the string columns as its string form.
			filterRow["PK"] = vl;
			filterRow["EK"] = vl;
			filterRow["EK_PF"] = vl;
			filterRow["PF"] = vl;
			filterRow["Fixed"] = false;
			filterRow["Owner"] = "";
			if (thisCloseLevel >= 0)
				filterRow["ThisCloseLevel"] = thisCloseLevel;
			// The row is appended at once, so column constraint errors surface here.
			filterTable.Rows.Add(filterRow);
			filterRow = null;
			filterTable = null;
		}
		
		#endregion
	}

	#endregion
}
