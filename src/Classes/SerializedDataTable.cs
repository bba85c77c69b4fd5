using System;
using System.Data;
using System.IO;

namespace eLibrary.Classes
{
    /// <summary>
    /// ### An XML(XDA) File Helper ###
    ///  
    /// Creates a table like structure in memory and writes it to a file in the 
    /// disk in XML(XDA) format. Uses System.Data.DataTable internally.
    /// Provides basic operations to manipulate the file from the disk.
    /// 
    /// 1) add(DataRow) -> int
    ///     >> Adds a new row to the table. Returns the row count.
    ///     
    /// 2) add(DataRow, Idx) -> int
    ///     >> Inserts a new row to the table at a specific index. Returns the row count.
    ///     
    /// 3) get(index) -> DataRow
    ///     >> Gets the row at the index, or null when the index is past the end.
    ///     
    /// 
    /// Implementaion :
    /// 1) Derive from SerializedDataTable and define the columns in createSchema().
    ///        
    /// 2) content.TableName = "somename"
    ///        >> Set this so that the file is created under the proper name when flush is called later
    ///     
    /// 3) content.flush()
    ///     >> Writes the current object to the file.
    ///     
    /// 4) content.read()
    ///     >> reads from the file to the current object in memory.
    /// 
    /// Example--
    /// 
    ///         DataRow newRow              = content.NewRow();
    ///         newRow["filePath"]       = "string";
    ///         newRow["isChecked"]      = "true";
    ///         content.add(newRow);
    ///         
    /// content.TableName = "Images";  //this is significant if you want to serialize to a certain file
    /// content.flush();//At this point you will notice Images.xdb file under the default folder
    /// content.read();//resets the table with disk contents
    /// 
    /// string filePath = (string)content.get(0)["filePath"]; //filepath
    /// 
    /// </summary>

    public abstract class SerializedDataTable : DataTable
    {

        /// <summary>
        /// A DBNull value becomes 0 for Int32, Single and Int64, false for Boolean, an empty
        /// string for String and the default for any other value type. Any other value goes
        /// through Convert.ChangeType.
        /// </summary>
        public static T CheckDbNull<T>(object val)
        {
            if (!DBNull.Value.Equals(val))
                return (T)Convert.ChangeType(val,typeof(T));
            else if (typeof(T) == typeof(int) || typeof(T) == typeof(Single) || typeof(T) == typeof(System.Int64))
                return (T)Convert.ChangeType(0, typeof(T));
            else if (typeof(T) == typeof(Boolean))
                return (T)Convert.ChangeType(false, typeof(T));
            else if(typeof(T) == typeof(string))
                return (T)Convert.ChangeType("", typeof(T));
            else if (typeof(T).IsValueType)
                return default(T);

            return (T)Convert.ChangeType("",typeof(object)); 
        }

        public String FileLocation
        {
            get
            {
                // For a TableName of "Images" this gives Images.xdb inside DefaultFileLocation.
                return Path.Combine(DefaultFileLocation, this.TableName + ".xdb");
            }
        }
        protected String DefaultFileLocation = null;


        public String TableName
        {
            get
            {
                return base.TableName;
            }
            set
            {
                base.TableName = value;
            }
        }

        protected DataColumn idColumn;
        protected Boolean canAcceptChanges;
        protected Object lockObj;

        
        public SerializedDataTable()
        {
            // Uses the working directory at construction time, so later changes to the current
            // directory do not move the file. Derived constructors may overwrite it after this
            // runs.
            if (DefaultFileLocation == null)
                DefaultFileLocation = Directory.GetCurrentDirectory();

            lockObj = new Object();

            // The auto-increment id column is added before createSchema, so it is always the first
            // column, and rows added without an id get the next number.
            idColumn                  = new DataColumn();
            idColumn.ColumnName       = "id";
            idColumn.DataType         = Type.GetType("System.Int32");
            idColumn.AutoIncrement    = true;
            Columns.Add(idColumn);

            //schema defined in derived objecs
            createSchema();
           
            canAcceptChanges          = false;
        }

        /// <summary>
        /// Creates a table of type T and loads it from &lt;folder&gt;/&lt;tableName&gt;.xdb.
        /// </summary>
        protected static T load<T>(string tableName, string folder) where T : SerializedDataTable, new()
        {
            T table = new T();
            table.DefaultFileLocation = folder;
            table.TableName = tableName;
            table.read();
            return table;
        }

        /// <summary>
        /// Adds a DataRow to the Table.
        /// </summary>
        /// <returns>Returns the row count</returns>
        public int add(DataRow row)
        {
            Rows.Add(row);
            return Rows.Count;
        }

        public int add(DataRow row, int index)
        {
            // An index past the end appends the row. The row must come from this table's NewRow.
            Rows.InsertAt(row, index);
            return Rows.Count;
        }

        /// <summary>
        /// Gets a DataRow from the Table.
        /// </summary>
        /// <returns>DataRow</returns>
        public System.Data.DataRow FindRowById(int id)
        {
            foreach (System.Data.DataRow row in Rows)
            {
                // Linear scan that returns the first match, or null when no row has this id.
                if ((int)row["id"] == id) return row;
            }

            return null;
        }

        public System.Data.DataRow get(int index)
        {
            // An index past the end returns null; a negative index still throws from Rows.
            if (index > Rows.Count - 1)
                return null;

            return Rows[index];
        }



        /// <summary>
        /// Writes the contents to the file System.Data.DataTable and returns whether it was successful.
        /// </summary>
        /// <returns>Returns whether the file write was successful.</returns>
        public Boolean flush()
        {
            try
            {
                lock (lockObj)
                {
                    canAcceptChanges = false;
                    // Rows are committed first so that the file holds their current values.
                    // WriteXml(string) writes data only, no schema, so read depends on the columns
                    // createSchema defined.
                    this.AcceptChanges();
                    this.WriteXml(FileLocation);
                    canAcceptChanges = true;
                }
                return true;
            }
            catch (Exception)
            {
                canAcceptChanges = true;
                return false;
            }
        }


        /// <summary>
        /// Reads from the file.
        /// </summary>
        /// <returns></returns>
        public Boolean read()
        {
            try
            {
                lock (lockObj)
                {
                    canAcceptChanges = false;
                    if (!System.IO.File.Exists(FileLocation))
                    {
                        // The lock is re-entrant, so calling flush while holding it does not
                        // deadlock. A missing file is created from the current table, so ReadXml
                        // always has a file to open.
                        flush();
                    }
                    // The rows in memory are dropped, so the table holds the file's rows alone.
                    // Notifications, index upkeep and constraints are suspended while the file
                    // loads.
                    this.Clear();
                    this.BeginLoadData();
                    this.ReadXml(FileLocation);
                    this.EndLoadData();
                    canAcceptChanges = true;
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure, including a missing or malformed file, returns false and leaves
                // canAcceptChanges set to true. A load the failure broke off is ended.
                this.EndLoadData();
                canAcceptChanges = true;
                return false;
            }
        }

        /// <summary>
        /// Method gets a new DataRow with default values for every column
        /// except id, to be directly added to the Table.
        /// 
        /// i.e string columns get a new Guid string
        ///     other columns get 0
        /// 
        /// </summary>
        /// <returns></returns>
        public System.Data.DataRow getNewRow()
        {
            DataRow defRow = NewRow();
            foreach(DataColumn column in Columns)
            {
                // The id column is skipped so that AutoIncrement assigns it when the row is added.
                if (column.ColumnName != "id")
                {
                    if (column.DataType == Type.GetType("System.String"))
                        defRow[column.ColumnName] = Guid.NewGuid().ToString();
                    else
                        defRow[column.ColumnName] = 0;
                }
            }
            return defRow;
        }

        protected abstract void createSchema();
    }
}
