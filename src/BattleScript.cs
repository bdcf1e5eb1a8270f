/*
 * Turns the fight result held in Game.S2CFightResult into a readable text log and writes it to a
 * file. SaveFileText clears the shared _ScriptList and adds a side header. BeginProc then walks
 * each round: ProcessRound hands defender changes to ProcessFight and buff id lists to
 * ProcessBuffer, and both end in SetAttributeValueChange. All of them append to the same list in
 * call order, and SaveScript writes it once every round is done.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.IO;
using net_pb;

public class BattleScript : Singleton<BattleScript> 
{
	/// <summary>
	/// 文件存储路径
	/// </summary>
	private const string _Path = "D://WarShip//";

	/// <summary>
	/// 每次战斗的脚本list
	/// </summary>
	private List<string> _ScriptList = new List<string>();

	/// <summary>
	/// 保存文件
	/// </summary>
	public void SaveFileText()
	{
		// Clearing first keeps lines from an earlier call out of this log.
		_ScriptList.Clear();
		// Values other than 1, 2 or 3 add no side header.
		int result = BattleSceneCtl.Instance.JudgeMyselfIsType ();
		if (result == 1 )
		{
			_ScriptList.Add("我是攻击方。。。");
		}
		else if (result == 2)
		{
			_ScriptList.Add("我是防守方。。。");
		}
		else if (result == 3)
		{
			_ScriptList.Add("我是第三方。。。");
		}

		//记录每一步
		BeginProc ();

		//保存到本地
		SaveScript (_ScriptList);
	}

	/// <summary>
	/// 开始处理每一个回合
	/// </summary>
	private void BeginProc()
	{
		// The count includes null rounds, which the loop below skips without writing a line.
		_ScriptList.Add("共有" + Game.S2CFightResult.script.Count + "回合。。。");
		foreach(S2CFightScript round in Game.S2CFightResult.script)
		{
			if (round == null)
				continue;
			_ScriptList.Add("第 " + round.round + " 回合。。。");
			ProcessRound(round);
		}
	}

	/// <summary>
	/// 每回合的时间处理。。
	/// </summary>
	/// <param name="round"></param>
	private void ProcessRound(S2CFightScript round)
	{
		//处理 战斗开始之前的状态处理
		_ScriptList.Add("战斗之前buffer伤害->");
		// Status changes applied at the start of the round, before any attack in round.oneScript.
		foreach(S2CFightMemberChange change in round.bufferSummary)
		{
			if(change.isAttacker == true)
				_ScriptList.Add("是攻击方收到的buff");
			else
				_ScriptList.Add("是防守方收到的buff");

			_ScriptList.Add("新增加的buffer为 ： ");
			ProcessBuffer(change.newBuffer, change.attChange);
			_ScriptList.Add("移除的buffer为 ： ");
			// Removed buffs use the same attChange list as added ones, so each resolved buff id,
			// added or removed, prints that list again.
			ProcessBuffer(change.oldBuffer, change.attChange);
		}

		foreach(S2COneFightScript fight in round.oneScript)
		{
			_ScriptList.Add("一次攻击开始。。。");
			if(fight.attaker.isAttacker == true)
				_ScriptList.Add("攻击着是攻击方, 我的位置是：" + fight.attaker.pos);
			else
				_ScriptList.Add("攻击着是防守方, 我的位置是：" + fight.attaker.pos);

			_ScriptList.Add("我所攻击的对象为->");
			ProcessFight(fight.defender);

			//注入buff 处理。。。
			_ScriptList.Add("特殊buffer处理。。");
			foreach(S2CFightMemberChange change in fight.bufferSummary)
			{
				if(change == null)
					continue;
				_ScriptList.Add("新增加的buffer->");
				ProcessBuffer(change.newBuffer, change.attChange);
				_ScriptList.Add("移除的buffer->");
				ProcessBuffer(change.oldBuffer, change.attChange);
			}
		}
	}



	/// <summary>
	/// 主要的攻击数值修改
	/// </summary>
	/// <param name="fightChange"></param>
	private void ProcessFight(List<S2CFightMemberChange> fightChange)
	{
		if(fightChange == null)
			return;
		//攻击逻辑
		foreach(S2CFightMemberChange change in fightChange)
		{

			if(change == null)
				continue;
			if(change.isAttacker == true)
				_ScriptList.Add("我是攻击方, 我的位置是：" + change.pos);
			else
				_ScriptList.Add("我是防守方, 我的位置是：" + change.pos);
		
			SetAttributeValueChange(change.attChange, change.pos);
			_ScriptList.Add("增加的buff为-> ");
			ProcessBuffer(change.newBuffer, change.attChange);
			_ScriptList.Add("移除的buff为-> ");
			ProcessBuffer(change.oldBuffer, change.attChange);


		}
	}

	/// <summary>
	/// bufferlist 进行加载
	/// </summary>
	/// <param name="bufferList"></param>
	/// <param name="attbuiteList"></param>
	private void ProcessBuffer(List<int> bufferList, List<S2CFightMemberAttribChange> attbuiteList)
	{
		// Each id is resolved in two steps: its BuffData row gives a BuffID, which keys the
		// Buffers row holding the displayed name. An id missing at either step is skipped with no
		// line.
		foreach(int bufferId in bufferList)
		{
			ExlRow buffRow = ExlDataMgr.BuffData.GetRowById(bufferId);
			if(buffRow == null)
				continue;

			int effectId = int.Parse(buffRow.GetRowField(ExlField_BuffData.BuffID).ToString());
			buffRow = ExlDataMgr.Buffers.GetRowById(effectId);
			if(buffRow == null)
				continue;

			_ScriptList.Add("buffer 名字为 ： " + ExlDataMgr.GetTranslation(buffRow.GetRowField(ExlField_Buffers.BuffName).ToString()) );

			_ScriptList.Add("造成的伤害为： ");
			// Called without pos, so only the category lines print, once per resolved buff.
			SetAttributeValueChange( attbuiteList);
		}
	}


	/// <summary>
	/// 显示 S2CFightMemberAttribChange 结构的。。。
	/// </summary>
	/// <param name="attbuiteList"></param>
	public void SetAttributeValueChange( List<S2CFightMemberAttribChange> attbuiteList, int pos = -1)
	{
		if(attbuiteList == null)
			return;
		S2CFightMemberAttribChange attChange = null;
		for(int attribCount = 0; attribCount < attbuiteList.Count; attribCount++)
		{
			attChange = attbuiteList[attribCount];
			// At most one category line is written per entry, and a miss wins over the rest. The
			// other categories apply only when attribId is HP, and an entry matching none gets no
			// category line.
			if(attChange.miss == true)
			{
				_ScriptList.Add("我闪避。。");
			}else if(attChange.type == (int)AttribCalType.ATT_SET_UP_VALUE && attChange.attribId == (int)Constant_pb.HP)
			{
				_ScriptList.Add("我暴击了：" + attChange.attribValue);
			}else if(attChange.type == (int)AttribCalType.ATT_LIMIT && attChange.attribId == (int)Constant_pb.HP)
			{
				_ScriptList.Add("我克制了：" + attChange.attribValue);
			}else if(attChange.type == (int)AttribCalType.ATT_BY_LIMIT && attChange.attribId == (int)Constant_pb.HP)
			{
				_ScriptList.Add("我被克制了：" + attChange.attribValue);
			}else if(attChange.type == (int)AttribCalType.ATT_ADD_VALUE_CONST && attChange.attribId == (int)Constant_pb.HP)
			{
				//单纯的buffer伤害。。。
				_ScriptList.Add("普通伤害：" + attChange.attribValue);
			}


			// With the default pos of -1 the per-position line is left out for every entry.
			if(pos < 0)
				continue;

			// Positions 1 to 3 report attribValue, while 0 and 4 or above report numChange; for
			// example, pos 2 prints attribValue and pos 5 prints numChange.
			if(pos > 0 && pos < 4)
			{
				_ScriptList.Add("航母受到攻击：" + attChange.attribValue);
			}
			else
			{
				_ScriptList.Add("航母受到攻击：" + attChange.numChange);
			}

		}
	}





	/// <summary>
	/// 保存文本形式
	/// </summary>
	/// <param name="sList"></param>
	private void SaveScript( List<string> sList )
	{
		if(sList == null )
			return ;

		if(!Directory.Exists( _Path ))
		{
			Directory.CreateDirectory(_Path);
		}
		// The file name is the fight result object's hash code plus ".txt" in _Path. Append is
		// false, so an existing file with that name is overwritten, and the text is UTF-8.
		StreamWriter sw = new StreamWriter(_Path + Game.S2CFightResult.GetHashCode() + ".txt", false, Encoding.UTF8);
		foreach(string str in sList)
		{
			sw.WriteLine(str);
		}
		sw.Flush();
		sw.Close();
	}
}
