/*
 * Reads or writes one text file, line by line, at the folder and name held in FilePath and
 * FileName, and also offers helpers for checking, deleting, lock-probing and sizing files. A
 * caller sets the path and name, then opens with Open or Open(mode), calls ReadLine or WriteLine,
 * and finishes with Close. The constructor defaults the folder to the user's Documents folder plus
 * hdplcmnt and leaves the name empty. ObjReader and ObjWriter are the shared state: an Open call
 * fills one of them, and Close or Dispose closes that stream and sets the field back to null.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace hdplcmnt
{
    public class FileAccesser : IDisposable
    {
        protected StreamWriter ObjWriter;        //書き込み用。
        protected StreamReader ObjReader;        //読み込み用。
        protected string FilePath;
        protected string FileName;
        // Open の mode
        public enum ACCESS_MODE { READ = 0, WRITE = 1 }

        public FileAccesser()
        {
            ObjWriter = null;
            FilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\hdplcmnt";
            FileName = "";
        }

        /// <summary>
        /// The finalizer passes false, so it only drops the references and never calls Dispose on
        /// the streams.
        /// </summary>
        ~FileAccesser()
        {
            Dispose(false);
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// disposing is true from Dispose and Close and false from the finalizer; either way each
        /// stream field ends null, so a later call finds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // ストリームの参照が存在した場合に解放
            if (ObjReader != null)
            {
                // Disposeが明示的に呼び出された場合に管理された参照を解放する
                if (disposing)
                {
                    ObjReader.Dispose();
                }
                ObjReader = null;
            }
            if (ObjWriter != null)
            {
                // Disposeが明示的に呼び出された場合に管理された参照を解放する
                if (disposing)
                {
                    ObjWriter.Dispose();
                }
                ObjWriter = null;
            }
        }

        // 書き込みモードでファイルを開く
        public virtual int Open()
        {
            // Returns -1 only when both parts are empty; the constructor's default folder is not
            // empty, so this needs SetPath with an empty string first.
            if (FilePath == "" && FileName == "")
            {
                return -1;
            }

            // ライターでファイルを開く
            try{
                // Creates or truncates the file; on failure the error box is shown, -1 is
                // returned and ObjWriter stays null.
                ObjWriter = new StreamWriter(FilePath + "\\" + FileName);
                }
            catch (Exception)
            {
                MessageBox.Show("Write faield to file.", "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// modeに適したモードでファイルを開く
        /// </summary>
        /// <param name="mode">0:ファイルの読み込み:1:ファイルの書き込み</param>
        public virtual int Open(int mode)
        {
            // ファイルを開く
            if (FilePath == "" && FileName == "")
            {
                return -1;
            }

            // Only modes 0 and 1 act; any other mode opens nothing and still returns 0. Unlike
            // Open(), exceptions from the stream constructors are not caught here and reach the
            // caller.
            if (mode == 0)
            {
                // ファイルの有無をチェック
                if (!FileExists(GetFullPath()))
                {
                    // Reading a missing file returns -1 and leaves ObjReader untouched.
                    return -1;
                }
                // リーダーでファイルをひらく
                ObjReader = new StreamReader(FilePath + "\\" + FileName);
            }
            else if (mode == 1)
            {
                // ファイルの有無をチェック
                if (!FileExists(GetFullPath()))
                {
                    // ファイルを削除
                    Delete(GetFullPath());
                }
                //　ファイルを新しく作成する(既存ファイルは上書き)
                ObjWriter = new StreamWriter(FilePath + "\\" + FileName);
            }

            return 0;
        }
        /// <summary>
        /// Returns null both at end of file and on any exception, including a
        /// NullReferenceException when no reader is open, so callers cannot tell the two apart.
        /// </summary>
        public virtual string ReadLine()
        {
            string ret_str;

            try
            {
                // 一行読込む
                ret_str = ObjReader.ReadLine();
            }
            catch
            {
                return null;
            }

            return ret_str;
        }
        /// <summary>
        /// Returns 0 on success and -1 on any exception, which includes calling it with no writer
        /// open.
        /// </summary>
        public virtual int WriteLine(string txt)
        {
            try
            {
                // 一行書き込む
                ObjWriter.WriteLine(txt);
            }
            catch(Exception)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Closes whichever streams are open and nulls them; the trailing Dispose(true) then finds
        /// both fields null, and the object can be opened again.
        /// </summary>
        public virtual void Close()
        {
            if (ObjWriter != null)
                ObjWriter.Close();
            ObjWriter = null;

            if (ObjReader != null)
                ObjReader.Close();
            ObjReader = null;

            Dispose(true);
        }

        public virtual void Delete(string file_path)
        {
            // ファイルの有無をチェック
            if (FileExists(file_path))
            {
                // ファイルを削除
                File.Delete(file_path);
            }
        }
        public virtual bool FileExists(string file_path)
        {
            return File.Exists(file_path);
        }
        /// <summary>
        /// Probes by opening the file for read and write with FileShare.None: any exception, such
        /// as a sharing violation or denied access, reports true, and a missing file reports false.
        /// The finally block closes the probe stream, so the check leaves no lock behind.
        /// </summary>
        public virtual bool isFileLocked(string file_path)
        {
            FileStream stream = null;

            try
            {
                if (File.Exists(file_path))
                {
                    stream = new FileStream(file_path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
            }
            catch 
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }
        public virtual int GetFileSize(string file_path)
        {
            FileInfo fi = new FileInfo(file_path);

            return (int)fi.Length;
        }

        public virtual void SetPath(string path)
        {
            FilePath = path;
        }
        public virtual void SetFileName(string file_name)
        {
            FileName = file_name;
        }
        public virtual string GetFilePath()
        {
            return FilePath;
        }
        public virtual string GetFileName()
        {
            return FileName;
        }
        /// <summary>
        /// Example: FilePath C:\Data and FileName a.txt give C:\Data\a.txt.
        /// </summary>
        public virtual string GetFullPath()
        {
            return FilePath + "\\" + FileName;
        }
        #endregion
    }
}
