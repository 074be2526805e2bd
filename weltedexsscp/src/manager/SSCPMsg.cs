/*
 * Declares the message header fields and data string that requests and responses share. The two
 * subclasses differ only in how their constructors fill the result code and the reserved fields.
 */
using System;

namespace weltedex.sscp.manager
{
	/// <summary>
	/// 메시지 헤더와 데이터
	/// </summary>
	public class SSCPMsg
	{
		public uint _version;
		public uint _messageId;
		public int _commandType;
		public int _command;
		public uint _sessionId;
		public uint _msgKey;
		public int _totalPage;
		public int _currentPage;
		public int _msgCategory;
		public uint _bindingId;
		public int _reserved1;
		public int _reserved2;
		public int _reserved3;
		public int _reserved4;
		public int _resultCode;
		public int _length;
		public string _data;

		public SSCPMsg()
		{
		}
	}

	//------------------------------------------------------------------------------
	public class SSCPRequestMsg : SSCPMsg
	{
		public SSCPRequestMsg(uint version, uint messageId, int commandType, int command, uint sessionId, int length, uint msgKey, int totalPage, int currentPage, int msgCategory, uint bindingId, string data)
		{
			_version = version;
			_messageId = messageId;
			_commandType = commandType;
			_command = command;
			_sessionId = sessionId;
			_length = length;
			_msgKey = msgKey;
			_totalPage = totalPage;
			_currentPage = currentPage;
			_msgCategory = msgCategory;
			// Data is kept only when length is positive; with a length of 0 or less, _data stays
			// null whatever string was passed.
			if (length > 0) _data = data;
			_bindingId = bindingId;
			_resultCode = 0;

			Random oRandom = new Random();
			// Random.Next excludes its upper bound, so _reserved1 gets a value from 1 to 999999;
			// the other three reserved fields are zeroed.
			int nValue = oRandom.Next(1, 1000000);
			_reserved1 = nValue;
			_reserved2 = 0;
			_reserved3 = 0;
			_reserved4 = 0;
		}
	}

	//------------------------------------------------------------------------------
	public class SSCPResponseMsg : SSCPMsg
	{
		public SSCPResponseMsg(uint version, uint messageId, int commandType, int command, uint sessionId, int resultCode, int length, uint msgKey, int totalPage, int currentPage, int msgCategory, uint bindingId, string data)
		{
			_version = version;
			_messageId = messageId;
			_commandType = commandType;
			_command = command;
			_sessionId = sessionId;
			// Unlike a request, a response keeps the result code it was given and sets all four
			// reserved fields to 0.
			_resultCode = resultCode;
			_length = length;
			_msgKey = msgKey;
			_totalPage = totalPage;
			_currentPage = currentPage;
			_msgCategory = msgCategory;
			if (length > 0) _data = data;
			_bindingId = bindingId;
			_reserved1 = 0;
			_reserved2 = 0;
			_reserved3 = 0;
			_reserved4 = 0;
		}
	}
}
