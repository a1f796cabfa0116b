/*
 * Wraps one file in Application.persistentDataPath: Open picks the file, then either WriteOpen,
 * Write or WriteLine and WriteClose, or OpenRead, ReadLine until IsEndFile, and CloseRead.
 */
using UnityEngine;
using System.IO;

public class FileIO 
{
	public FileInfo			m_fileIO;
	public StreamReader 	m_streamReader;	
	public StreamWriter		m_streamWitter;

	/// <summary>
	/// Only builds the FileInfo; nothing is opened yet, and every later call relies on it.
	/// </summary>
	public void Open( string strFileName = "" )
	{
		string _strFilePath; _strFilePath = "";
	
	_strFilePath = Application.persistentDataPath + "/";
			
		m_fileIO = new FileInfo( _strFilePath + strFileName );
        Debug.Log("File :" + _strFilePath + strFileName);
	}

	/// <summary>
	/// Checks existence through its own FileInfo and leaves m_fileIO untouched.
	/// </summary>
	public bool IsFind( string strFileName = "" )
	{
		string _strFilePath; _strFilePath = "";
		
	_strFilePath = Application.persistentDataPath + "/";
		try
		{
			FileInfo _filePath = new FileInfo( _strFilePath + strFileName );
			
			Debug.Log( _strFilePath + strFileName + " >> Ex " + _filePath.Exists.ToString() );
			
			if( true == _filePath.Exists ) 
			{
				Debug.Log("Find file");
				return true;
			}
			
			Debug.Log("Make file");
			
			return false;
		}
		catch( FileNotFoundException ex )
		{
			ex = null;
			return false;
		}
	}
	
	public void WriteCreate()
	{
		m_fileIO.Delete();
	}
	
	/// <summary>
	/// Deleting first, which raises no error when the file is absent, makes AppendText start an
	/// empty file.
	/// </summary>
	public void WriteOpen()
	{		
		m_fileIO.Delete();
		
		m_streamWitter = m_fileIO.AppendText();
	}
	
	public void WriteLine( string strData )
	{
		m_streamWitter.WriteLine( strData );
	}
	public void Write( string strData )
	{
		m_streamWitter.Write( strData );
	}
	
	public void WriteClose()
	{
		m_streamWitter.Flush();
		m_streamWitter.Close();
	}
	
	public void OpenRead()
	{
		m_streamReader = new StreamReader( m_fileIO.OpenRead() );
	}
	
	/// <summary>
	/// Peek returns -1 once no characters remain.
	/// </summary>
	public bool IsEndFile()
	{
		if( m_streamReader.Peek() != -1 )
		{
			return false;
		}
		
		return true;
	}	
	
	public string ReadLine()
	{
		return m_streamReader.ReadLine();
	}
	
	public void CloseRead()
	{
		m_streamReader.Close();
	}
}
