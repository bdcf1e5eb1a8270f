/// <summary>
/// Holds column handles for the Players table. The static constructor runs once, before the first
/// use of any member. It takes the table from ExlDataMgr.Players and asks it for each column by
/// name, storing the result in the matching read-only field. If that table is null, every handle
/// keeps the int default of 0 and no error is raised here. The handles form groups: collider and
/// number layout, two resource entries, attack and bullet settings, two buffers with three
/// parameters each, two self-buffers with a time window, an id and three parameters each, and a
/// sound resource.
/// </summary>
public class ExlField_Players
{
	public static readonly int ID;
	public static readonly int ColliderWidth;
	public static readonly int ColliderHeight;
	public static readonly int NumOffsetX;
	public static readonly int NumOffsetY;
	public static readonly int NumScale;
	public static readonly int ResourceRightTop;
	public static readonly int ResourceLeftBottom;
	public static readonly int AttackMode;
	/// <summary>
	/// BulletMinCount, BulletInterval and Bullets sit with AttackMode as the attack settings; like
	/// every field here, each only stores a column handle, not the value of any row.
	/// </summary>
	public static readonly int BulletMinCount;
	public static readonly int BulletInterval;
	public static readonly int Bullets;
	public static readonly int Buffer1;
	public static readonly int BufferPamar1_1;
	public static readonly int BufferPamar1_2;
	public static readonly int BufferPamar1_3;
	public static readonly int Buffer2;
	public static readonly int BufferPamar2_1;
	public static readonly int BufferPamar2_2;
	public static readonly int BufferPamar2_3;
	/// <summary>
	/// OneselfBuffer1MinTime and OneselfBuffer1MaxTime bound the window for OneselfBufferId1 and
	/// its three parameters. The second group below repeats this layout with the suffix 2.
	/// </summary>
	public static readonly int OneselfBuffer1MinTime;
	public static readonly int OneselfBuffer1MaxTime;
	public static readonly int OneselfBufferId1;
	public static readonly int OneselfBufferPamar1_1;
	public static readonly int OneselfBufferPamar1_2;
	public static readonly int OneselfBufferPamar1_3;
	public static readonly int OneselfBuffer2MinTime;
	public static readonly int OneselfBuffer2MaxTime;
	public static readonly int OneselfBufferId2;
	public static readonly int OneselfBufferPamar2_1;
	public static readonly int OneselfBufferPamar2_2;
	public static readonly int OneselfBufferPamar2_3;
	public static readonly int SoundRes;
	
	
	/// <summary>
	/// Readonly statics can only be assigned in this constructor, which is why each one is passed
	/// as an out argument. The runtime calls it once, before the first access to any static member.
	/// </summary>
	static ExlField_Players()
	{
		ExlData _data = ExlDataMgr.Players;
		
		// With a null table nothing below runs, so every handle stays 0.
		if (_data != null)
		{
			// Each string must match the table's column header exactly. Here every header equals
			// its field name, so renaming a field changes nothing, but renaming a column means
			// editing the string.
			_data.GetFieldByName("ID", out ExlField_Players.ID);
			_data.GetFieldByName("ColliderWidth", out ExlField_Players.ColliderWidth);
			_data.GetFieldByName("ColliderHeight", out ExlField_Players.ColliderHeight);
			_data.GetFieldByName("NumOffsetX", out ExlField_Players.NumOffsetX);
			_data.GetFieldByName("NumOffsetY", out ExlField_Players.NumOffsetY);
			_data.GetFieldByName("NumScale", out ExlField_Players.NumScale);
			_data.GetFieldByName("ResourceRightTop", out ExlField_Players.ResourceRightTop);
			_data.GetFieldByName("ResourceLeftBottom", out ExlField_Players.ResourceLeftBottom);
			_data.GetFieldByName("AttackMode", out ExlField_Players.AttackMode);
			_data.GetFieldByName("BulletMinCount", out ExlField_Players.BulletMinCount);
			_data.GetFieldByName("BulletInterval", out ExlField_Players.BulletInterval);
			_data.GetFieldByName("Bullets", out ExlField_Players.Bullets);
			_data.GetFieldByName("Buffer1", out ExlField_Players.Buffer1);
			_data.GetFieldByName("BufferPamar1_1", out ExlField_Players.BufferPamar1_1);
			_data.GetFieldByName("BufferPamar1_2", out ExlField_Players.BufferPamar1_2);
			_data.GetFieldByName("BufferPamar1_3", out ExlField_Players.BufferPamar1_3);
			_data.GetFieldByName("Buffer2", out ExlField_Players.Buffer2);
			_data.GetFieldByName("BufferPamar2_1", out ExlField_Players.BufferPamar2_1);
			_data.GetFieldByName("BufferPamar2_2", out ExlField_Players.BufferPamar2_2);
			_data.GetFieldByName("BufferPamar2_3", out ExlField_Players.BufferPamar2_3);
			_data.GetFieldByName("OneselfBuffer1MinTime", out ExlField_Players.OneselfBuffer1MinTime);
			_data.GetFieldByName("OneselfBuffer1MaxTime", out ExlField_Players.OneselfBuffer1MaxTime);
			_data.GetFieldByName("OneselfBufferId1", out ExlField_Players.OneselfBufferId1);
			_data.GetFieldByName("OneselfBufferPamar1_1", out ExlField_Players.OneselfBufferPamar1_1);
			_data.GetFieldByName("OneselfBufferPamar1_2", out ExlField_Players.OneselfBufferPamar1_2);
			_data.GetFieldByName("OneselfBufferPamar1_3", out ExlField_Players.OneselfBufferPamar1_3);
			_data.GetFieldByName("OneselfBuffer2MinTime", out ExlField_Players.OneselfBuffer2MinTime);
			_data.GetFieldByName("OneselfBuffer2MaxTime", out ExlField_Players.OneselfBuffer2MaxTime);
			_data.GetFieldByName("OneselfBufferId2", out ExlField_Players.OneselfBufferId2);
			_data.GetFieldByName("OneselfBufferPamar2_1", out ExlField_Players.OneselfBufferPamar2_1);
			_data.GetFieldByName("OneselfBufferPamar2_2", out ExlField_Players.OneselfBufferPamar2_2);
			_data.GetFieldByName("OneselfBufferPamar2_3", out ExlField_Players.OneselfBufferPamar2_3);
			_data.GetFieldByName("SoundRes", out ExlField_Players.SoundRes);
		}
	}
}
