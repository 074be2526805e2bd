/*
 * Holds the settings of one terminal port as a row of a Windows Forms list view, so the visible
 * row and the values behind it stay together as one object. The port number is fixed when the item
 * is built. The address numbers, address text, authentication values, dial number and the two
 * address lists are plain read/write properties. Every string starts empty and every list starts
 * as a new empty list, so an unfilled item reads as "" or an empty list rather than null. No
 * setter checks or cross-checks what it is given.
 */
using System.Windows.Forms;
using System.Collections;

namespace weltedex.ui.device.prop
{
	///=======================================================================================
	/// <summary>
	/// 端末装置の設定コンポーネントの収容コンポーネント
	/// <seealso ref="UctlDeviceTermialProp.cs" />
	/// </summary>
	///=======================================================================================
	public class DevPortItem : ListViewItem
	{
		#region フィールド

		/// <summary>
		/// ポート番号
		/// </summary>
		private string  m_sPortNum         = "";

		/// <summary>
		/// 登録内容を保持する端末宛先ディレクトリ番号
		/// </summary>
		private string  m_sOldDefAddressId = "";

		/// <summary>
		/// 現在登録している端末宛先ディレクトリ番号
		/// </summary>
		private string  m_sDefAddressId    = "";

		/// <summary>
		/// 現在登録している端末宛先の内容
		/// </summary>
		private string  m_sDefAddressString = "";

		/// <summary>
		/// 認証ユーザーID
		/// </summary>
		private string  m_sUserId          = "";

		/// <summary>
		/// 認証パスワード
		/// </summary>
		private string  m_sUserPass        = "";

		/// <summary>
		/// 認証機能を使用する・しない(1/0)
		/// </summary>
		private string  m_sIsUseAuth       = "";

		/// <summary>
		/// 選択可能な端末宛先ディレクトリ番号群
		/// </summary>
		private ArrayList m_oAddressIdList     = new ArrayList();

		/// <summary>
		/// 選択可能な端末宛先の名称
		/// <seealso cref="DevPortObserver.m_oArrNames" />
		/// </summary>
		private ArrayList m_oAddressStringList = new ArrayList();

		/// <summary>
		/// 端末ダイヤル番号
		/// </summary>
		private string            m_sTerminalDn        = "";
		#endregion

		#region コンストラクタ
		///	============================================================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///	============================================================================
		public DevPortItem() : base()
		{
		}

		///	============================================================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		///	============================================================================
		public DevPortItem(string[] texts, string sPortNum) : base(texts)
		{
			// The texts go to the ListViewItem base, where the first entry becomes the item text
			// and the rest become subitems. Only this constructor assigns the port number; the
			// parameterless one leaves it as "".
			this.m_sPortNum = sPortNum;
		}
		#endregion

		#region アクセサ

		/// 端末ダイヤル番号を取得／設定
		///------------------------------------------------------------------------------
		/// <value>
		/// 端末ダイヤル番号へのアクセサ
		/// </value>
		///	----------------------------------------------------------------------------
		public string TerminalDn
		{
		    get{return m_sTerminalDn;}
		    // Stored as given, with no format check.
		    set{m_sTerminalDn = value;}
		}

		/// ポート番号を取得
		///------------------------------------------------------------------------------
		/// <value>
		/// ポート番号へのアクセサ
		/// </value>
		///	----------------------------------------------------------------------------
		public string PortNum
		{
		    // Read-only because there is no setter, so the port number can change only by building
		    // a new item.
		    get{return m_sPortNum;}
		}

		/// 登録内容を保持する端末宛先ディレクトリ番号を取得／設定
		///------------------------------------------------------------------------------
		/// <value>
		/// 登録内容を保持する端末宛先ディレクトリ番号へのアクセサ
		/// </value>
		///	----------------------------------------------------------------------------
		public string OldDefAddressId
		{
		    get {return m_sOldDefAddressId;}
		    // Kept apart from DefAddressId, and nothing here copies one into the other, so the two
		    // differ only as callers set them.
		    set {m_sOldDefAddressId = value;}
		}

		/// 現在登録している端末宛先ディレクトリ番号を取得／設定
		///------------------------------------------------------------------------------
		/// <value>
		/// 現在登録している端末宛先ディレクトリ番号へのアクセサ
		/// </value>
		///	----------------------------------------------------------------------------
		public string DefAddressId
		{
		    get {return m_sDefAddressId;}
		    // Any string is accepted, including one that is not in AddressIdList.
		    set {m_sDefAddressId = value;}
		}

		/// 現在登録している端末宛先の内容を取得／設定
		///------------------------------------------------------------------------------
		/// <value>
		/// 現在登録している端末宛先の内容へのアクセサ
		/// </value>
		///	----------------------------------------------------------------------------
		public string DefAddressString
		{
		    get {return m_sDefAddressString;}
		    // Set on its own, so it is not derived from DefAddressId or looked up in
		    // AddressStringList.
		    set {m_sDefAddressString = value;}
		}

		/// 認証ユーザーIDを取得／設定
		///------------------------------------------------------------------------------
		/// <value>
		/// 認証ユーザーIDへのアクセサ
		/// </value>
		///	----------------------------------------------------------------------------
		public string UserId
		{
		    get {return m_sUserId;}
		    set {m_sUserId = value;}
		}

		/// 認証パスワードを取得／設定
		///------------------------------------------------------------------------------
		/// <value>
		/// 認証パスワードへのアクセサ
		/// </value>
		///	----------------------------------------------------------------------------
		public string UserPassword
		{
		    get {return m_sUserPass;}
		    // Stored exactly as given, in a plain string field.
		    set {m_sUserPass = value;}
		}

		/// 認証機能を使用する・しないを取得／設定
		///------------------------------------------------------------------------------
		/// <value>
		/// 認証機能を使用する・しないへのアクセサ
		/// "1"：認証機能を使用
		/// "0"：認証機能を使用しない
		/// </value>
		///	----------------------------------------------------------------------------
		public string IsUseAuth
		{
		    get {return m_sIsUseAuth;}
		    // Holds "1" or "0" by convention only; any other string, including "", is stored
		    // unchanged.
		    set {m_sIsUseAuth = value;}
		}

		/// 端末宛先のディレクトリ番号の配列リストを取得／設定
		///----------------------------------------------------------------------
		/// <value>
		/// 端末宛先のディレクトリ番号の配列リストへのアクセサ
		/// </value>
		///	----------------------------------------------------------------------
		public ArrayList AddressIdList
		{
			// Returns the list itself, not a copy, so a caller that adds or removes entries
			// changes this item's list directly.
			get {return m_oAddressIdList;}
			// Replaces the whole list reference; assigning null makes later reads return null
			// instead of the initial empty list.
			set {m_oAddressIdList = value;}
		}

		/// 端末宛先の名称の配列リストを取得／設定
		///----------------------------------------------------------------------
		/// <value>
		/// 端末宛先の名称の配列リストへのアクセサ
		/// </value>
		///	----------------------------------------------------------------------
		public ArrayList AddressStringList
		{
			get {return m_oAddressStringList;}
			// Replaced separately from AddressIdList, so nothing here keeps the two lists the same
			// length.
			set {m_oAddressStringList = value;}
		}
		#endregion
	}
}
