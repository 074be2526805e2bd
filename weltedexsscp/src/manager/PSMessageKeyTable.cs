/*
 * Maps unsigned message keys to requester objects in a Hashtable and keeps a counter of the last
 * key handed out. Adds, removes, clears, size reads and key generation take the table's SyncRoot
 * lock. GetMsgKey increments and reads the counter inside that lock, so concurrent GetMsgKey calls
 * are serialized. ShowTable is empty, so the calls to it after adds and removes do nothing.
 */
using System;
using System.Collections;

namespace weltedex.sscp.manager
{
	public class PSMessageKeyTable
	{

		///-----------------------------------------------------------------
		public void ShowTable()
		{
		}
		///-----------------------------------------------------------------
		public void AddEntry(uint key, object obj)
		{
			lock(_msgKeyTable.SyncRoot)
			{
				// Hashtable.Add throws ArgumentException when the key is already present, so a key
				// must be removed before it is reused.
				_msgKeyTable.Add(key,  obj);
			}
			ShowTable();
		}

		///-----------------------------------------------------------------
		public object GetEntry(uint key)
		{
			if(_msgKeyTable.ContainsKey(key)) 
			{			
				RequestMsg result;
				lock(_msgKeyTable.SyncRoot)
				{
					// Entries are cast to RequestMsg here, so every object added must be a
					// RequestMsg or this throws InvalidCastException.
					result = (RequestMsg) _msgKeyTable[key];
				}
				return result;
			}
			else
				return 0;
		}

		///-----------------------------------------------------------------
		public bool IsEntryExist(uint key)
		{
			if(_msgKeyTable.ContainsKey(key)) 
			{
				return true;
			}
			else
				return false;
		}

		///-----------------------------------------------------------------
		public void RemoveEntry(uint key)
		{
			if(_msgKeyTable.ContainsKey(key)) 
			{
				lock(_msgKeyTable.SyncRoot)
				{
					_msgKeyTable.Remove(key);
				}
				ShowTable();
			}
		}

		///-----------------------------------------------------------------
		public void RemoveAll()
		{
			
			lock(_msgKeyTable.SyncRoot)
			{
				_msgKeyTable.Clear();
				
				///
				///Garbage Collector 
				///
				GC.Collect();
				GC.SuppressFinalize(_msgKeyTable);
			}
		}
		///-----------------------------------------------------------------
		public int GetSize()
		{
			int result;
			lock(_msgKeyTable.SyncRoot)
			{
				result = _msgKeyTable.Count;
			}

			return result;
		}		
		
		///-----------------------------------------------------------------
		///검색키 발생
		///------------------------------------------------------------------
		public uint GetMsgKey()
		{
			uint msgKey = 0;

			/// _msgKeyTable.SyncRoot : 온라인 재검색을 위한 상호 배제 핸들링
			System.Threading.Monitor.Enter(_msgKeyTable.SyncRoot);

			// The increment comes before the read, so from a counter of 0 the first key returned
			// is 1, then 2.
			IncrementMsgKey();
			msgKey = _msgKey;

			System.Threading.Monitor.Exit(_msgKeyTable.SyncRoot);

			return msgKey;
		}

		
		///-----------------------------------------------------------------
		///키값 증가
		///------------------------------------------------------------------
		public void IncrementMsgKey()
		{
			_msgKey++;
		}	
		
		///-----------------------------------------------------------
		/// msgKey, 메시지 키들이 저장되어 있는 테이블
		///-----------------------------------------------------------
		public Hashtable _msgKeyTable = new Hashtable();
		///--------------------------------------------------------------------
		/// 현재의 메시지 키, 마지막으로 할당한 메시지 키 번호를 저장한다.
		///--------------------------------------------------------------------
		public  uint _msgKey = 0;

		public PSMessageKeyTable()
		{
		}
	} 
}
