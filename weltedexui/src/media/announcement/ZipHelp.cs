/*
 * Static helpers that use SharpZipLib to compress one file into a single-entry zip and to extract
 * every entry of a zip into a folder. UnZip reports its result to a PackageUploadFrm by
 * BeginInvoke-ing UnzipComplete or UnzipError, so it can run on a worker thread while those
 * handlers run on the form's thread. Each entry's target path goes through GetEntryPath, which
 * rejects paths outside the destination folder.
 */
using System;
using System.IO;
using System.Diagnostics;

using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using ICSharpCode.SharpZipLib.Zip;
using weltedex.ui.media.announcement.Prop;

namespace weltedex.ui.media.announcement
{
	internal class ZipHelp
	{
		#region ZIP/UNZIP FILE

		/*
			 * 作用：压缩文件
			 * 参数SrcFile:要压缩的文件路径;
			 *      DstFile:要生成的压缩文件文件;
			 *      BufferSize:读取文件进行压缩的一次性读入长度。
			 * 如：Zip("c:\a.txt","d:\a.zip",1024);
			 */

		//UnzipCompleteHandeler
		public delegate void UnZipCompleteHandeler();

		/// <summary>
		/// The entry is named by the source file name only. Data is copied in BufferSize chunks
		/// until Read returns 0, so the final pass writes zero bytes. Exceptions propagate to the
		/// caller.
		/// </summary>
		public static void Zip(string SrcFile,string DstFile, int BufferSize)
		{
			System.IO.FileStream FileInput;
			System.IO.FileStream FileOutput;
			ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZipOutput;
			System.IO.Stream ReadStream;
			ICSharpCode.SharpZipLib.Zip.ZipEntry ZipEnt;
			byte[] DataInput;
			int RealLength;

			FileInput = new FileStream(SrcFile, System.IO.FileMode.Open,
				System.IO.FileAccess.Read);
			FileOutput = new FileStream(DstFile, System.IO.FileMode.Create,
				System.IO.FileAccess.Write);
			ZipOutput = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(FileOutput);
			DataInput = new byte[BufferSize];
			ZipEnt = new ICSharpCode.SharpZipLib.Zip.ZipEntry(System.IO.Path.GetFileName(SrcFile));
			ZipOutput.PutNextEntry(ZipEnt);

			do
			{
				RealLength = FileInput.Read(DataInput, 0, DataInput.Length);
				ReadStream = (System.IO.Stream)ZipOutput;
				ReadStream.Write(DataInput, 0, RealLength);
			}while (RealLength > 0);

			// Closing the zip stream finishes the archive before the files are closed.
			ReadStream.Close();
			FileOutput.Close();
			FileInput.Close();
		}

		/*
		 * 作用：解压文件
		 * 参数SrcFile:要解压的文件路径;
		 *      DstFile:解压后生成的文件或目录;
		 *      BufferSize:读取文件进行压缩的一次性读入长度。
		 */
		public static void UnZip(string SrcFile,string DstFile,int BufferSize, object oParentFrm)
		{
			// The cast sits outside the try, so a wrong form type throws to the caller instead of
			// reaching UnzipError.
			PackageUploadFrm oFrm = (PackageUploadFrm)oParentFrm;

			System.IO.FileStream FileInput;
			System.IO.FileStream FileOutput;
			ICSharpCode.SharpZipLib.Zip.ZipInputStream ZipInput;
			System.IO.Stream WriteStream;
			ICSharpCode.SharpZipLib.Zip.ZipEntry ZipEnt;
			byte[] DataOutput;
			int RealLength;
			try
			{
				FileInput=new FileStream(SrcFile,System.IO.FileMode.OpenOrCreate,System.IO.FileAccess.ReadWrite,System.IO.FileShare.ReadWrite);
				ZipInput=new ICSharpCode.SharpZipLib.Zip.ZipInputStream(FileInput);
				while(true)
				{
					ZipEnt=ZipInput.GetNextEntry();
					if(ZipEnt == null)
					{
						break;
					}
					// FileMode.Create overwrites an existing file of the same name. A rejected
					// entry path throws into the catch.
					FileOutput=new FileStream(GetEntryPath(DstFile, ZipEnt.Name),System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite,System.IO.FileShare.ReadWrite);
					DataOutput=new byte[BufferSize];
					do
					{
						RealLength=ZipInput.Read(DataOutput,0,DataOutput.Length);
						FileOutput.Write(DataOutput,0,RealLength);
					}    
					while(RealLength > 0);
					FileOutput.Close();
					FileOutput.Dispose();
				}
				ZipInput.Close();
				FileInput.Close();
				ZipInput.Dispose();
				FileInput.Dispose();		
				// Completion is posted only after every entry has been written and all streams are
				// closed.
				oFrm.BeginInvoke(new UnZipCompleteHandeler(oFrm.UnzipComplete),new object[] {});
			}
			catch(Exception exp) 
			{
				Trace.WriteLine("&&& " + exp.ToString() );
				// Any failure is logged and UnzipError is posted. Files extracted before the
				// failure remain on disk.
				oFrm.BeginInvoke(new UnZipCompleteHandeler(oFrm.UnzipError),new object[] {});	
			}
		}

		/// <summary>
		/// Resolves an entry name against the destination folder and throws IOException if the
		/// result is outside it.
		/// </summary>
		private static string GetEntryPath(string sBaseDir, string sEntryName)
		{
			// The trailing separator stops a sibling folder from passing. For base "C:\out",
			// "C:\outside\x" does not start with "C:\out\".
			string sBase = System.IO.Path.GetFullPath(sBaseDir + System.IO.Path.DirectorySeparatorChar);
			string sPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(sBaseDir, sEntryName));
			// Example: entry "..\evil.txt" under "C:\out" resolves to "C:\evil.txt" and is
			// rejected. The prefix comparison ignores case.
			if (!sPath.StartsWith(sBase, StringComparison.OrdinalIgnoreCase))
			{
				throw new IOException("Zip entry is outside the destination folder: " + sEntryName);
			}
			return sPath;
		}

		#endregion
	}
}
