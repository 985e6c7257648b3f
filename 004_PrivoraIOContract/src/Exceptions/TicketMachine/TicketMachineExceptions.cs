using System;

namespace Privora.IO.Contract.Exceptions.TicketMachine
{
    /// <summary>
    /// A problem found in a sheet of a ticket-machine fare file; readers collect these and go on.
    /// </summary>
    public abstract class TicketMachineException : Exception
    {
        protected TicketMachineException(string fileName, string sheetName, string message)
            : base($"{fileName} [{sheetName}]: {message}")
        {
            FileName = fileName;
            SheetName = sheetName;
        }

        public string FileName { get; }
        public string SheetName { get; }
    }

    /// <summary>
    /// A sheet with no fare rows.
    /// </summary>
    public class EmptySheetException : TicketMachineException
    {
        public EmptySheetException(string fileName, string sheetName)
            : base(fileName, sheetName, "Empty sheet")
        {
        }
    }

    /// <summary>
    /// A cell that holds no valid stage id; Row and Column are 0-based.
    /// </summary>
    public class InvalidStageIdException : TicketMachineException
    {
        public InvalidStageIdException(string fileName, string sheetName, int row, int column, string value)
            : base(fileName, sheetName, $"Invalid stage id '{value}' at row {row}, column {column}")
        {
            Row = row;
            Column = column;
            Value = value;
        }

        public int Row { get; }
        public int Column { get; }
        public string Value { get; }
    }

    /// <summary>
    /// A fare cell that cannot be used; the message says why. Row and Column are 0-based.
    /// </summary>
    public class InvalidCellException : TicketMachineException
    {
        public InvalidCellException(string fileName, string sheetName, string reason, int row, int column, string value)
            : base(fileName, sheetName, $"{reason} at row {row}, column {column} ('{value}')")
        {
            Row = row;
            Column = column;
            Value = value;
        }

        public int Row { get; }
        public int Column { get; }
        public string Value { get; }
    }
}
