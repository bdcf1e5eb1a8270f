/*
 * Wraps the Mail table. The static constructor resolves column handles once, and the getters fetch
 * a row by mail type through GetRowById and return one column. Text columns (title, subtitle, type
 * name, body and group name) pass through ExlDataMgr.GetTranslation, while icon and picture are
 * returned raw. An unknown mail type yields the literal "null" or 0. The exception is
 * GetMailGroupName, which scans all rows by index for a group id and returns an empty string when
 * none matches.
 */
using UnityEngine;

public class ExlField_Mail {    
	public static readonly int MailType;
	public static readonly int Group;
	public static readonly int SquareIcon;
	public static readonly int GroupName;
	public static readonly int MailTypeName;
	public static readonly int Heading;
	public static readonly int Subheading;
	public static readonly int Text;
	public static readonly int Picture;
	public ExlField_Mail () {}
	
	static ExlField_Mail () {
		ExlData data = ExlDataMgr.Mail;
		if (data != null) {
			data.GetFieldByName ("MailType", out MailType);
			data.GetFieldByName ("SquareIcon", out SquareIcon);
			data.GetFieldByName ("Group", out Group);
			data.GetFieldByName ("GroupName", out GroupName);
			data.GetFieldByName ("MailTypeName", out MailTypeName);
			data.GetFieldByName ("Heading", out Heading);
			data.GetFieldByName ("Subheading", out Subheading);
			data.GetFieldByName ("Text", out Text);
			data.GetFieldByName ("Picture", out Picture);
		}
	}

	public static string GetMailText(int mailType)
	{
		ExlRow row = ExlDataMgr.Mail.GetRowById (mailType);
		if (row != null) {
			return ExlDataMgr.GetTranslation(row.GetRowField (Text).ToString());
		}
		return "null";
	}

	public static string GetMailTypeName(int mailType)
	{
		ExlRow row = ExlDataMgr.Mail.GetRowById (mailType);
		if (row != null) {
			return ExlDataMgr.GetTranslation(row.GetRowField (MailTypeName).ToString());
		}
		return "null";
	}

	/// <summary>
	/// A Subheading of "-1" gives an empty string, while a missing row still gives "null", so
	/// callers can tell the two cases apart.
	/// </summary>
	public static string GetMailSubTitle(int mailType)
	{
		ExlRow row = ExlDataMgr.Mail.GetRowById (mailType);
		if (row != null) {
			if(row.GetRowField (Subheading).ToString() != "-1")
				return ExlDataMgr.GetTranslation(row.GetRowField (Subheading).ToString());
			else
				return string.Empty;
		}
		return "null";
	}

	public static string GetMailTitle(int mailType)
	{
		ExlRow row = ExlDataMgr.Mail.GetRowById (mailType);
		if (row != null) {
			return ExlDataMgr.GetTranslation(row.GetRowField (Heading).ToString());
		}
		return "null";
	}

	public static string GetMailIcon(int mailType)
	{
		ExlRow row = ExlDataMgr.Mail.GetRowById (mailType);
		if (row != null) {
			return row.GetRowField (SquareIcon).ToString();
		}
		return "null";
	}

	public static string GetMailInfoImage(int mailType)
	{
		ExlRow row = ExlDataMgr.Mail.GetRowById (mailType);
		if (row != null) {
			return row.GetRowField (Picture).ToString();
		}
		return "null";
	}

	/// <summary>
	/// The returned Group value is what GetMailGroupName takes as groupId.
	/// </summary>
	public static int GetMailGroupId(int mailType)
	{
		ExlRow row = ExlDataMgr.Mail.GetRowById (mailType);
		if (row != null) {
			return (int)row.GetRowField (Group);
		}
		return 0;
	}

	/// <summary>
	/// Returns the translated GroupName of the first row, in index order, whose Group equals
	/// groupId.
	/// </summary>
	public static string GetMailGroupName(int groupId)
	{
		ExlRow row = null;
		for (int i = 0; i < ExlDataMgr.Mail.GetRowCount(); i++) {
			row = ExlDataMgr.Mail.GetRowByIndex( i );
			if( row != null ) {
				int groupType = (int)row.GetRowField (Group);
				if( groupType == groupId ) {
					return ExlDataMgr.GetTranslation(row.GetRowField (GroupName).ToString());
				}
			}
		}
		return string.Empty;
	}
}
