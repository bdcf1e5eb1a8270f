/// <summary>
/// Resolves the column keys of the bullet table once, so other code can read a bullet row's cells
/// by key instead of by column name. The static constructor runs before the first access to any
/// field. It takes ExlDataMgr.Bullets and asks it for each column by its text name, writing the
/// result straight into the matching readonly field through an out argument. Readonly statics can
/// only be set there, and a static constructor runs once, so the table must already be loaded when
/// this class is first touched. If it is null at that moment, every key stays 0 for the rest of the
/// process. Every column name here matches its field name letter for letter.
/// </summary>
public class ExlField_Bullet
{
	public static readonly int ID;
	public static readonly int RunType;
	public static readonly int RunTime;
	public static readonly int EndWaitTime;
	public static readonly int OffsetXByLeftBottom;
	public static readonly int OffsetYByLeftBottom;
	public static readonly int OffsetXByRightTop;
	public static readonly int OffsetYByRightTop;
	public static readonly int Height;
	public static readonly int BeginScale;
	public static readonly int MaxScale;
	public static readonly int MinScale;
	public static readonly int ScaleTime;
	public static readonly int BulletFlyAngle;
	public static readonly int ResourceId;
	public static readonly int TopReduceSpeed ;
	public static readonly int BulletSpeed;
	public static readonly int StopRadiusByTarget;
	public static readonly int NextBulletMinCount;
	public static readonly int NextBulletInterval ;
	public static readonly int NextAttackMode ;
	public static readonly int NextBullets ;
    /// <summary>
    /// Four target buffer slots follow, each made of an id column and three parameter columns named
    /// slot_parameter, so BufferPamar3_2 sits in the group of BufferId3. Any new key added here
    /// must also be read in the constructor, or it silently stays 0.
    /// </summary>
    public static readonly int BufferId1;
    public static readonly int BufferPamar1_1;
    public static readonly int BufferPamar1_2;
    public static readonly int BufferPamar1_3;
    public static readonly int BufferId2;
    public static readonly int BufferPamar2_1;
    public static readonly int BufferPamar2_2;
    public static readonly int BufferPamar2_3;
    public static readonly int BufferId3;
    public static readonly int BufferPamar3_1;
    public static readonly int BufferPamar3_2;
    public static readonly int BufferPamar3_3;
    public static readonly int BufferId4;
    public static readonly int BufferPamar4_1;
    public static readonly int BufferPamar4_2;
    public static readonly int BufferPamar4_3;
    /// <summary>
    /// Same four-slot layout as the block above, read from columns that carry the Oneself prefix;
    /// the two blocks are filled independently, so a slot may be set in one and empty in the other.
    /// </summary>
    public static readonly int OneselfBufferId1;
    public static readonly int OneselfBufferPamar1_1;
    public static readonly int OneselfBufferPamar1_2;
    public static readonly int OneselfBufferPamar1_3;
    public static readonly int OneselfBufferId2;
    public static readonly int OneselfBufferPamar2_1;
    public static readonly int OneselfBufferPamar2_2;
    public static readonly int OneselfBufferPamar2_3;
    public static readonly int OneselfBufferId3;
    public static readonly int OneselfBufferPamar3_1;
    public static readonly int OneselfBufferPamar3_2;
    public static readonly int OneselfBufferPamar3_3;
    public static readonly int OneselfBufferId4;
    public static readonly int OneselfBufferPamar4_1;
    public static readonly int OneselfBufferPamar4_2;
    public static readonly int OneselfBufferPamar4_3;
    public static readonly int SoundRes;
    public static readonly int SpecialSoundRes;
    /// <summary>
    /// Triggered by the first read of any field. The order of the calls below doesn't matter,
    /// because each call writes only its own field.
    /// </summary>
    static ExlField_Bullet()
    {
        // The table reference is taken at this moment only, so whatever ExlDataMgr.Bullets holds
        // on first access decides all keys for good; loading the table later does not refill them.
        ExlData meta = ExlDataMgr.Bullets;
        // Skipping the lookups on a null table leaves every key at 0 instead of throwing inside
        // the type initializer. A throw there would make every later access to this class fail
        // with a TypeInitializationException.
        if (meta != null)
        {
            // Each string must match a table column header exactly; the field receives whatever
            // GetFieldByName assigns to its out argument, since an out parameter must be assigned
            // before the call returns normally.
            meta.GetFieldByName("ID", out ID);
            meta.GetFieldByName("RunType", out RunType);
            meta.GetFieldByName("RunTime", out RunTime);
            meta.GetFieldByName("EndWaitTime", out EndWaitTime);
            meta.GetFieldByName("OffsetXByLeftBottom", out OffsetXByLeftBottom);
            meta.GetFieldByName("OffsetYByLeftBottom", out OffsetYByLeftBottom);
            meta.GetFieldByName("OffsetXByRightTop", out OffsetXByRightTop);
            meta.GetFieldByName("OffsetYByRightTop", out OffsetYByRightTop);
            meta.GetFieldByName("Height", out Height);
            meta.GetFieldByName("BeginScale", out BeginScale);
            meta.GetFieldByName("MaxScale", out MaxScale);
            meta.GetFieldByName("MinScale", out MinScale);
            meta.GetFieldByName("ScaleTime", out ScaleTime);
            meta.GetFieldByName("BulletFlyAngle", out BulletFlyAngle);
            meta.GetFieldByName("ResourceId", out ResourceId);
            meta.GetFieldByName("TopReduceSpeed", out TopReduceSpeed);
            meta.GetFieldByName("BulletSpeed", out BulletSpeed);
            meta.GetFieldByName("StopRadiusByTarget", out StopRadiusByTarget);
            meta.GetFieldByName("NextBulletMinCount", out NextBulletMinCount);
            meta.GetFieldByName("NextBulletInterval", out NextBulletInterval);
            meta.GetFieldByName("NextAttackMode", out NextAttackMode);
            meta.GetFieldByName("NextBullets", out NextBullets);
            meta.GetFieldByName("BufferId1", out BufferId1);
            meta.GetFieldByName("BufferPamar1_1", out BufferPamar1_1);
            meta.GetFieldByName("BufferPamar1_2", out BufferPamar1_2);
            meta.GetFieldByName("BufferPamar1_3", out BufferPamar1_3);
            meta.GetFieldByName("BufferId2", out BufferId2);
            meta.GetFieldByName("BufferPamar2_1", out BufferPamar2_1);
            meta.GetFieldByName("BufferPamar2_2", out BufferPamar2_2);
            meta.GetFieldByName("BufferPamar2_3", out BufferPamar2_3);
            meta.GetFieldByName("BufferId3", out BufferId3);
            meta.GetFieldByName("BufferPamar3_1", out BufferPamar3_1);
            meta.GetFieldByName("BufferPamar3_2", out BufferPamar3_2);
            meta.GetFieldByName("BufferPamar3_3", out BufferPamar3_3);
            meta.GetFieldByName("BufferId4", out BufferId4);
            meta.GetFieldByName("BufferPamar4_1", out BufferPamar4_1);
            meta.GetFieldByName("BufferPamar4_2", out BufferPamar4_2);
            meta.GetFieldByName("BufferPamar4_3", out BufferPamar4_3);
            meta.GetFieldByName("OneselfBufferId1", out OneselfBufferId1);
            meta.GetFieldByName("OneselfBufferPamar1_1", out OneselfBufferPamar1_1);
            meta.GetFieldByName("OneselfBufferPamar1_2", out OneselfBufferPamar1_2);
            meta.GetFieldByName("OneselfBufferPamar1_3", out OneselfBufferPamar1_3);
            meta.GetFieldByName("OneselfBufferId2", out OneselfBufferId2);
            meta.GetFieldByName("OneselfBufferPamar2_1", out OneselfBufferPamar2_1);
            meta.GetFieldByName("OneselfBufferPamar2_2", out OneselfBufferPamar2_2);
            meta.GetFieldByName("OneselfBufferPamar2_3", out OneselfBufferPamar2_3);
            meta.GetFieldByName("OneselfBufferId3", out OneselfBufferId3);
            meta.GetFieldByName("OneselfBufferPamar3_1", out OneselfBufferPamar3_1);
            meta.GetFieldByName("OneselfBufferPamar3_2", out OneselfBufferPamar3_2);
            meta.GetFieldByName("OneselfBufferPamar3_3", out OneselfBufferPamar3_3);
            meta.GetFieldByName("OneselfBufferId4", out OneselfBufferId4);
            meta.GetFieldByName("OneselfBufferPamar4_1", out OneselfBufferPamar4_1);
            meta.GetFieldByName("OneselfBufferPamar4_2", out OneselfBufferPamar4_2);
            meta.GetFieldByName("OneselfBufferPamar4_3", out OneselfBufferPamar4_3);
            meta.GetFieldByName("SoundRes", out SoundRes);
            meta.GetFieldByName("SpecialSoundRes", out SpecialSoundRes);
        }
    }
}
