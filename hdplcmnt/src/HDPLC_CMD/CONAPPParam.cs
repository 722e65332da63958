/*
 * Keeps a list of fixed-size byte records cut from a received byte array, and can join them back
 * into one array. Set skips the first Offset bytes and cuts the rest into records of DataSize
 * bytes. Add appends one record. The two GetParam overloads read back either one record or all of
 * them joined together. Offset and DataSize are shared by every call, so set them before calling
 * Set or Add.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace HDPLC_CMD
{
    public class CONAPPParam
    {
        protected int Offset;
        protected int DataSize;

        /// <summary>
        /// One record. Value is allocated at the DataSize in force when the record is created.
        /// </summary>
        protected struct Parametor
        {
            public byte[] Value;

            public Parametor(int data_size)
            {
                this.Value = new byte[data_size];
            }
        }

        protected List<Parametor> ParamArray;

        public CONAPPParam(int offset = 12, int data_size = 6)
        {
            this.Offset = offset;
            this.DataSize = data_size;
            this.ParamArray = new List<Parametor>();
        }

        public bool Set(byte[] array)
        {
            // Only whole records are kept. With the default offset 12 and size 6, a 26-byte array
            // gives (26-12)/6 = 2 records from bytes 12-23, and the last 2 bytes are dropped.
            int cnt = (array.Length - Offset) / DataSize;

            // The list is cleared before the check, so a false return leaves it empty. The
            // division truncates toward zero, so an array shorter than Offset by less than
            // DataSize gives 0 and returns true with no records.
            ParamArray.Clear();

            if (cnt < 0)
            {
                return false;
            }

            int idx = Offset;
            for (int i = 0; i < cnt; i++)
            {
                Parametor p = new Parametor(DataSize);

                for (int j = 0; j < DataSize; j++)
                {
                    p.Value[j] = array[idx++];
                }
                ParamArray.Add(p);
            }
            return true;
        }

        public void Add(byte[] value)
        {
            Parametor p = new Parametor(DataSize);
            Array.Copy(value, p.Value, DataSize);
            ParamArray.Add(p);
        }

        public int GetLength()
        {
            return ParamArray.Count;
        }

        public bool GetParam(int idx, out byte[] value)
        {
            value = null;
            if (ParamArray.Count <= idx)
            {
                return false;
            }

            // Returns the stored array itself, so changing it changes the record.
            value = ParamArray[idx].Value;
            return true;
        }

        public byte[] GetParam()
        {
            byte[] byte_array = null;

            if (ParamArray.Count <= 0)
            {
                return null;
            }

            byte_array = new byte[ParamArray.Count * DataSize];
            int idx = 0;
            foreach (Parametor p in ParamArray)
            {
                Array.Copy(p.Value, 0, byte_array, idx, DataSize);
                idx += DataSize;
            }
            return byte_array;
        }

        public void SetOffset(int offset)
        {
            Offset = offset;
        }

        public int GetOffset()
        {
            return Offset;
        }

        public void SetDataSize(int data_size)
        {
            DataSize = data_size;
        }

        public int GetDataSize()
        {
            return DataSize;
        }
    }
}
