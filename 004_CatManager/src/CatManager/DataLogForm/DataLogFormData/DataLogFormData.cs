/*
 * Holds the data-log form's shared state in one lazily created instance: a status flag, a cancel
 * flag, the serial number to display, and a DataLog. The DataLog collects a transfer mode, a
 * drag-and-drop list and the gathered records. Clear resets the flags and the log for the next run
 * but keeps the serial number.
 */
namespace CatManager.DataLogForm.DataLogFormData
{
    using System;
    using System.Collections.Generic;
    using LorbeBex.CatLoggingData;
    using LorbeBex.ExceptionLog;
    using CatManager.ConnectionManager;

    public class DataLogFormData
    {
        private static DataLogFormData dataLogFormData;

        private string displaySerialNumber = string.Empty;

        private bool status = false;

        private bool cancel = false;

        /// <summary>
        /// Created together with the instance. The DataLog setter can replace it, after which Clear
        /// and all callers work on the new object.
        /// </summary>
        private DataLog dataLog = new DataLog();

        private DataLogFormData()
        {
        }

        public DataLog DataLog
        {
            get
            {
                return this.dataLog;
            }

            set
            {
                this.dataLog = value;
            }
        }

        public bool Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }

        public bool Cancel
        {
            get
            {
                return cancel;
            }

            set
            {
                cancel = value;
            }
        }

        public string DisplaySerialNumber
        {
            get
            {
                return displaySerialNumber;
            }

            set
            {
                displaySerialNumber = value;
            }
        }

        public void Clear()
        {
            status = false;
            cancel = false;
            dataLog.Clear();
        }

        /// <summary>
        /// Builds the single instance on first access and returns that same object afterwards, so
        /// all forms share one set of flags and log data.
        /// </summary>
        public static DataLogFormData Instance
        {
            get
            {
                if (dataLogFormData == null)
                {
                    dataLogFormData = new DataLogFormData();
                }

                return dataLogFormData;
            }
        }
    }

	public class DataLog
	{
        public TransferMode TransferMode;
        public List<string> DragAndDropList;
		public List<DataLogRecord> DataLogRecordList;

		/// <summary>
		/// Both lists are created before Clear runs, because Clear calls Clear on them and would
		/// otherwise throw on null.
		/// </summary>
		public DataLog()
		{
            this.TransferMode = TransferMode.All;
            DragAndDropList = new List<string>();
			DataLogRecordList = new List<DataLogRecord>();

			Clear();
		}

		public void Clear()
		{
			try
			{
                this.TransferMode = TransferMode.All;
                DragAndDropList.Clear();
				DataLogRecordList.Clear();
			}
			catch (Exception e)
			{
				ExceptionLog.Instance.Write("Clearing DataLog object", e);
			}
		}

		/// <summary>
		/// Appends without checking for null or duplicates; on an error, the exception is logged
		/// and the record is not added.
		/// </summary>
		public void AddDataLogRecord(DataLogRecord dlr)
		{
			try
			{
				DataLogRecordList.Add(dlr);
			}
			catch (Exception e)
			{
				ExceptionLog.Instance.Write("Add Data Log Record to DataLog object", e);
			}
		}
	}
}
