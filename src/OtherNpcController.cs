/*
 * Keeps client-side copies of other players, wild monsters and pets in step with server
 * notifications, and turns the local player's targeting and skill input into fight requests.
 * HandleEvent is the single entry point: it routes each game event to a handler and then passes it
 * on to the base class. The shared state is three ID-keyed dictionaries: netPlayerDic, monsterDic
 * and monsterFollowDic. Spawning stores a null placeholder for an ID while the model loads
 * asynchronously, and the load callback replaces it, so readers must skip null values. Update runs
 * timed checks that drop far-away players and ownerless pets, and that report monsters the player
 * comes near.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;

/// <summary>
/// Derives from MVCBehavior, whose HandleEvent it overrides to receive events. As a Unity
/// component, its Update drives the timed checks, and it parents every spawned model under its own
/// transform.
/// </summary>
public  class OtherNpcController : MVCBehavior
{
               /// <summary>
               /// Cached FightProxy, filled on first use by the mFightProxy getter; read it through
               /// that getter so the lookup happens once.
               /// </summary>
               private FightProxy fightProxy;
               /// <summary>
               /// Cap on how many candidates RetriveClose123Target collects for target cycling.
               /// </summary>
               private const int maxCount = 10;
               private const int maxScreen = 10;
               /// <summary>
               /// Radius in world units for target-cycling candidates. HandleChangeTargetEvent also
               /// uses it to decide that a chosen candidate has walked out of reach.
               /// </summary>
               private const int maxDistance = 15;
               /// <summary>
               /// Index into Close123list of the candidate the next change-target press selects;
               /// reset to 0 whenever the list is rebuilt.
               /// </summary>
               private int clickCount = 0;
               /// <summary>
               /// Total entries across the three dictionaries when Close123list was last rebuilt.
               /// HandleChangeTargetEvent rebuilds when the live total differs, e.g. a snapshot of
               /// 7 against a live count of 8 after a spawn.
               /// </summary>
               private int npcCount;
               /**
			*  在线网络玩家
			*/
               public Dictionary<string, NetPlayer> netPlayerDic = new Dictionary<string, NetPlayer>();

  /**
			* 怪物列表
			*/
               public Dictionary<string,Monster> monsterDic = new Dictionary<string, Monster>();
               public Dictionary<string, Monster> activeMonsterDic = new Dictionary<string, Monster>();
              
               /// <summary>
               /// Retrieved when the controller is constructed. Its IsTeammate test is how pets of
               /// teammates are kept out of target cycling and area hits.
               /// </summary>
               private TeamProxy teamProxy= ProxyManager.Instance.RetrieveProxy<TeamProxy>();

               /// <summary>
               /// Pets keyed by monster ID. Each value's followId names its owner, either the local
               /// user or a key of netPlayerDic, and a value may be null while its model loads.
               /// </summary>
               public Dictionary<string, Monster> monsterFollowDic = new Dictionary<string, Monster>();

               /// <summary>
               /// Nearest-first candidate list that the change-target button steps through.
               /// RetriveClose123Target rebuilds it, and several removal paths prune it through
               /// Close123listRemove.
               /// </summary>
               [HideInInspector]
               public List<AbstractNpc> Close123list = new List<AbstractNpc>();
               /// <summary>
               /// Team roster used by UpdateAttack and HandleTouchOperateSkillEvent, which match
               /// teamMateID and teamId against NPC IDs; taken from TeamProxy when the controller
               /// is constructed.
               /// </summary>
               List<TeamInfo> tInfo = ProxyManager.Instance.RetrieveProxy<TeamProxy>().teamInfoList;

               /// <summary>
               /// Next city-player attack variant, cycled 1, 2, 3, 1 by UpdateAttack.
               /// </summary>
               private int actionID = 1;

               public string Name { get { return typeof(OtherNpcController).Name; } }

               /// <summary>
               /// The as casts yield null when the payload has another type, so a handler receives
               /// null on a mismatched payload. Every event falls through to base.HandleEvent
               /// afterwards, and the return value comes only from the base class.
               /// </summary>
               public override bool HandleEvent(GameEventType eventtype, object data)
               {
                          switch (eventtype)
                          {
                                     case GameEventType.GAME_NOTIFY_NETPLAYER_ENTER_EVENT:
                                                 // Enter and move payloads are passed as object and
                                                 // cast inside their handlers.
                                                 NotifyNetPlayerEnter(data);
                                                 break;
                                     case GameEventType.GAME_NOTIFY_NETPLAYER_MOVE_EVENT :
                                                 NotifyNetPlayerMove(data);
                                                 break;
                                     case GameEventType.GAME_NOTIFY_NETPLAYER_EXIT_EVENT:
                                                 NotifyNetPlayerExit(data);
                                                 break;
                                     case GameEventType.GAME_SHOW_EAT_BUFF_EFFECT_EVENT:
                                                 // The recovery effect is played on the local
                                                 // player's transform whatever the payload holds.
                                                 ViewUtil.ShowRecoverEffect(UserData.Instance.myPlayer.transform);
                                                 break;
                                     case GameEventType.GAME_CITY_REFRESH_MONSTERS_EVENT:
                                                 RefreshMonstorInfo(data);
                                                 break;
                                     case GameEventType.NOTIFY_MONSTER_MOVE_EVENT:
                                                 NotifyMonsterMove(data as NotifyMonsterMoveMsg);
                                                 break;
                                     case GameEventType.GAME_NOTIFY_CAN_ATTACK_EVENT:
                                                 MonsterCanAttack(data as NotifyCanAttackMsg);
                                                 break;
                                     case GameEventType.GAME_NOTIFY_UPDATE_ATTACK_EVENT:
                                                 UpdateAttack(data as NotifyUpdateAttackMsg);
                                                 break;
                                     case GameEventType.GAME_NOTIFY_JUMP_EVENT:
                                                 PlayJumpAction(data as NotifyUpdateAttackMsg);
                                                 break;
                                                 //处理接受伤害
                                     case GameEventType.GAME_NOTIFY_UPDATE_HURT_EVENT:
                                                 UpdateHurt(data as NotifyUpdateHurtMsg);
                                                 break;
                                     case GameEventType.GAME_SHOW_OTHER_HURTEFFECT_EVENT:
                                                 NotifyShowHurtEffect(data as NotifyMonsterHpMsg);
                                                 break;
                                     case GameEventType.GAME_PLAY_DRINK_ACTION_EVENT:
                                                 UpdateDrinkAction(data as NotifyUpdateUseBuffMsg);
                                                 break;
                                     case GameEventType.GAME_PLAY_SKILL_EVENT:
                                                 UpdatePlaySkillAction(data as NotifyUpdateUseSkillMsg);
                                                 break;
                                     case GameEventType.GAME_REPORT_CALCULATE_HURT_EVENT:
                                                 CalculateHurt(data as SkillData);
                                                 break;
                                     case GameEventType.NOTIFY_SCENE_MONSTER_REMOVE_EVENT:
                                                 // Monster removal goes through the die-animation
                                                 // path rather than NotifyTargetNotHave, so the model
                                                 // stays in the scene to play its death action.
                                                 NotifyMonsterDied(data as string);
                                                 break;
                                     case GameEventType.GAME_PLAYER_DIED_EVENT:
                                                 NotifyPlayerDied(data as string);
                                                 break;
                                     case GameEventType.GAME_REPORT_CALCULATE_VFX_HURT_EVENT:
                                                 CalculateVfxHurt(data as VFXData);
                                                 break;
                         //处理操作技能事件
                                     case GameEventType.GAME_TOUCH_OPERATE_BUTTON_EVENT:
                                                 HandleTouchOperateSkillEvent(data as SkillDataAndOperateInfo);
                                                 break;
                                     case GameEventType.GAME_CHANGE_TARGET_EVENT:
                                                 HandleChangeTargetEvent();
                                                 break;
                                     case GameEventType.GAME_REPORT_ADDHP_VFX_CHOOSEFRIEND_EVENT:
                                                ChooseTeammate(data as VFXData);
                                                break;
                                     case GameEventType.GAME_CHAOFENG_VFX_EVENT:
                                                 ChooseInsideUnitCircleMonster(data as VFXData);
                                                 break;
                                     //删除对应的NetPlayer
                                     case GameEventType.NOTIFY_REMOVE_NPC_FROM_DIC_EVENT:
                                                 // This case only forgets the dictionary entry, while
                                                 // the next one also pools the model and removes the
                                                 // player's pets.
                                                 HandleRemoveNetPlayerFromDic(data as string);
                                                 break;
                                     case GameEventType.NOTIFY_REMOVE_NPC_WHICH_USEHOTPOINT_EVENT:
                                                 HandleRemoveNetPlayer(data as string);
                                                 break;
                                     //处理新生成怪物事件
                                     case GameEventType.NOTIFY_NEW_MONSTER_BORN_EVENT:
                                                 // Unlike the other cases, this one dereferences the
                                                 // cast result directly, so the payload must be a
                                                 // NotifyMonsterBornMsg.
                                                 CreateMonster((data as NotifyMonsterBornMsg).newMonster);
                                                 break;
                                     case GameEventType.NOTIFY_CREATE_MyPickMoneyMonster_EVENT:
                                                 CreateMyPickMoneyMonster();
                                                 break;
                         //处理清除场景中元素（非NPC）
                         case GameEventType.GAME_CLEAR_ALL_OTHER_PLAYER_EVENT:
                                                 // Clears players and wild monsters but leaves
                                                 // monsterFollowDic as it is; pets are cleared by
                                                 // GAME_CLEAR_ALL_FOLLOW_EVENT.
                                                 ClearAllNetPlayer();
                                                 ClearAllMonster();
                                                 break;
                                     case GameEventType.GAME_CLEAR_ALL_MONSTER_EVENT:
                                                 // Only wild monsters are cleared here; players and
                                                 // pets stay.
                                                 ClearAllMonster();
                                                 break;
                                     case GameEventType.GAME_CLEAR_ALL_FOLLOW_EVENT:
                                                 ClearAllFollow();
                                                 break;
                                     case GameEventType.GAME_CLEAR_ALL_NETPLAYER_OMONSTER_EVENT:
                                                 ClearAllNetPlayer();
                                                 ClearAllMonster();
                                                 break;
                    case GameEventType.GAME_REMOVE_SCENE_NOHAVE_OTHERS:
                                                 // The payload must be a RetNormalAttackMsg; its
                                                 // otherID names the entity to drop from whichever
                                                 // dictionary holds it.
                                                 NotifyTargetNotHave((data as RetNormalAttackMsg).otherID);
                                                 break;
                          }
                          return base.HandleEvent(eventtype, data);
               }

               /// <summary>
               /// Lazy lookup: the first read asks ProxyManager for the FightProxy and caches it in
               /// fightProxy, and later reads reuse it.
               /// </summary>
               private FightProxy mFightProxy
               {
                          get
                          {
                                     if (fightProxy == null)
                                     {
                                                fightProxy = ProxyManager.Instance.RetrieveProxy<FightProxy>();
                                     }
                                     return fightProxy;
                          }
               }

  /// <summary>
  /// Resolves an ID to a transform by checking, in order, the local user, wild monsters, pets and
  /// network players; the first match wins. Monster lookups compare monsterInfo.MonsterID rather
  /// than the dictionary key, and null placeholders are skipped, so an ID whose model is still
  /// loading resolves to null.
  /// </summary>
  public Transform RetriveTarget(string id)
  {
    if (UserData.Instance.UserUniqueID.Equals(id))
    { return UserData.Instance.myPlayer.transform; }
    foreach (Monster monster in monsterDic.Values)
    {
      if (monster != null && monster.monsterInfo.MonsterID.Equals(id))
      {
        return monster.transform;
      }
    }
    // Pets are checked after wild monsters, so an ID present in both resolves to the wild monster.
    foreach (Monster monster in monsterFollowDic.Values)
      if (monster != null && monster.monsterInfo.MonsterID.Equals(id))
      {
        return monster.transform;
      }
    foreach (var item in netPlayerDic)
    {
      if (item.Key.Equals(id) && item.Value != null)
      {
        return item.Value.transform;
      }
    }
    return null;
  }

  /// <summary>
  /// Drops npc from Close123list if it is listed. The removal paths call it so the change-target
  /// cycle stops offering that NPC.
  /// </summary>
  void Close123listRemove(AbstractNpc npc)
  {
    if (Close123list.Contains(npc))
    {
      Close123list.Remove(npc);
    }
  }

               /// <summary>
               /// Rebuilds Close123list from scratch, walking wild monsters, then pets, then
               /// network players, and keeping those closer than maxDistance to the local player.
               /// Each visited entry has its distance stored on it. The maxCount cap is checked
               /// before each candidate, so with more than ten in range the list holds the first
               /// ten found in that order; only afterwards is it sorted nearest-first.
               /// </summary>
               void RetriveClose123Target()
               {
                          if (Close123list.Count > 0)
                          {
                                     Close123list.Clear();
                          }
                          // Snapshot of the population this list reflects; HandleChangeTargetEvent
                          // compares against it to detect spawns and removals.
                          npcCount = monsterDic.Count + monsterFollowDic.Count + netPlayerDic.Count;
                          //遍历怪物
                          foreach (var item in monsterDic.Values)
                          {
                                     if (Close123list.Count < maxCount)
                                     {
                                                if (item != null && !Close123list.Contains(item))
                                                {
                                                           float dis = Vector3.Distance(item.transform.position, UserData.Instance.myPlayer.transform.position);
                                                           item.distance = dis;
                                                          // Monsters of grade type 99 are left out of the
                                                          // cycle, although their distance is still stored.
                                                          if (dis < maxDistance && item.monsterInfo.monsterGradeType != 99)
                                                           {   
                                                                    Close123list.Add(item);
                                                           }
                                                }
                                     }
                                     else
                                     {
                                                break;
                                     }
                          }

                          // Pets owned by a teammate or by the local user are skipped before the
                          // distance test, so their distance field is not refreshed here.
                          foreach (var item in monsterFollowDic.Values)
                          {
                                     if (Close123list.Count < maxCount)
                                     {
                                    //排除队友和自己的宠物
                                                if (item != null && (!teamProxy.IsTeammate(item.followId)) && (item.followId != UserData.Instance.UserUniqueID)&&!Close123list.Contains(item))
                                                {
                                                    float dis = Vector3.Distance(item.transform.position, UserData.Instance.myPlayer.transform.position);
                                                    item.distance = dis;
                                                    if (dis < maxDistance)
                                                    {
                                                        Close123list.Add(item);
                                                    }
                                                }
                                     }
                                     else
                                     {
                        break;
                                     }
                          }

                          // Network players get no team filter here. Attacking a teammate selected
                          // this way is refused later by HandleTouchOperateSkillEvent.
                          foreach (var item in netPlayerDic.Values)
                          {
                                     if (Close123list.Count < maxCount)
                                     {
                                                if (item != null && !Close123list.Contains(item))
                                                {

                                                           float dis = Vector3.Distance(item.transform.position, UserData.Instance.myPlayer.transform.position);
                                                           item.distance = dis;
                                                           if (dis < maxDistance)
                                                           {
                                                                    Close123list.Add(item);
                                                           }
                                                }
                                     }
                                     else
                                     {
                                                break;
                                     }
                          }
                          // OrderBy is a stable sort, so candidates at equal distance keep their
                          // collection order; distances 9, 4, 12 become 4, 9, 12.
                          Close123list = Close123list.OrderBy(s => s.distance).ToList();
               }

               /// <summary>
               /// 查找最近的一个可攻击目标
               /// </summary>
               AbstractNpc RetriveCloseTarget(SkillData data)
               {
                          // A shortestDistance of 0 means no candidate yet. The first in-range
                          // monster is taken, and later ones replace it only if they are strictly
                          // closer.
                          float shortestDistance = 0;
                          AbstractNpc closeTarget = null;
                          //遍历怪物
                          foreach (var item in monsterDic.Values)
                          {
                                     if (item == null)
                                                continue;
                                     float dis = Vector3.Distance(item.transform.position, UserData.Instance.myPlayer.transform.position);
                                     // Only wild monsters are considered, within the skill's
                                     // attackRadius measured in 3D from the local player. Pets and
                                     // players can only be hit through a TargetNpc chosen
                                     // beforehand.
                                     if (dis < data.attackRadius)
                                     {
                                                // CityNpc is the tag that MonsterModelLoad gives
                                                // models whose path contains NPC, which keeps them
                                                // out of auto-targeting.
                                                if (item.tag != "CityNpc") 
                                                {
                                                           if (dis < shortestDistance || shortestDistance == 0)
                                                           {
                                                                    shortestDistance = dis;
                                                                    closeTarget = item;
                                                           }
                                                }
                                     }
                          }

                          return closeTarget;
               }

               /// <summary>
               /// Offers the can-attack notice to every wild monster and pet; MonsterAttackRquest
               /// acts only on the one whose monster ID matches the attacker.
               /// </summary>
               void MonsterCanAttack(NotifyCanAttackMsg msg)
               {
                          foreach (var item in monsterDic.Values)
                          {
                                     MonsterAttackRquest(msg, item);
                          }
                          foreach (var item in monsterFollowDic.Values)
                          {
                                     MonsterAttackRquest(msg, item);
                          }
               }

               /// <summary>
               /// Reacts only when m is the attacker and the local user is the target. Near attacks
               /// stop at modelWidth + 1 and strike within modelWidth + 1.5. With width 2, a
               /// monster 3.4 away faces the player and sends mc, while one 5 away walks toward the
               /// player and sends cc. Far attacks use 8 for both values.
               /// </summary>
               void MonsterAttackRquest(NotifyCanAttackMsg msg, Monster m)
               {
                          if (m == null)
                          {
                                     return;
                          }
                          if (m.monsterInfo.MonsterID.Equals(msg.attackerID)
                              && msg.targetId == UserData.Instance.UserUniqueID
                              && UserData.Instance.UserUniqueID != null)
                          {

                if (msg.MsgID == NetMessageType.NOTIFY_NEAR_CAN_ATTACK_ID)
                           {
                                      float dis = Vector3.Distance(m.transform.position, UserData.Instance.myPlayer.transform.position);
                                      // Setting stoppingDistance before SetTarget makes the
                                      // chasing agent halt at 3 for width 2, just inside the 3.5
                                      // strike threshold, so the next notice finds it in range.
                                      m.navAgent.stoppingDistance = m.modelWidth + 1;
                                      if (dis <= m.modelWidth + 1.5f)
                                      {
                                                // Only the near attack turns the monster to face the
                                                // player before sending mc.
                                                m.transform.LookAt(UserData.Instance.myPlayer.transform.position);
                                                NetManager.Instance.SendBusinessContent("mc " + msg.attackerID);
                                      }
                                      else
                                      {
                                                m.SetTarget(UserData.Instance.myPlayer.transform.position);
                                                NetManager.Instance.SendBusinessContent("cc " + msg.attackerID);
                                      }
                           }
                           else if (msg.MsgID == NetMessageType.NOTIFY_FAR_CAN_ATTACK_ID)
                           {
                                      float dis = Vector3.Distance(m.transform.position, UserData.Instance.myPlayer.transform.position);
                                      // Ranged attackers stop at 8 units and strike only when
                                      // strictly closer than 8, so a monster at exactly 8 is sent
                                      // chasing again.
                                      m.navAgent.stoppingDistance = 8;
                                      if (dis < 8)
                                      {
                                                NetManager.Instance.SendBusinessContent("mc " + msg.attackerID);
                                      }
                                      else
                                      {
                                                m.SetTarget(UserData.Instance.myPlayer.transform.position);
                                                NetManager.Instance.SendBusinessContent("cc " + msg.attackerID);
                                      }
                           }
                }
               }

   /// <summary>
   /// 播放攻击动画
   /// </summary>
   void UpdateAttack(NotifyUpdateAttackMsg data)
    {
      // An attacker that cannot be resolved is reported with cwb plus its ID, and the animation is
      // skipped; an unknown target gets the same treatment below.
      if (RetriveTarget(data.attackerID) == null)
      {
       
                      NetManager.Instance.SendBusinessContent("cwb " + data.attackerID);
        return;
      }

      Transform npcTrans = RetriveTarget(data.attackerID);
      AbstractNpc npc = npcTrans.GetComponent<AbstractNpc>();
                          // A non-negative heroIndex selects the attacker's normal-attack skill. A
                          // negative one clears currentSkillID so no skill from an earlier action
                          // stays attached.
                          if (data.heroIndex >= 0)
                          {
                               npc.currentSkillID = DataManager.Instance.RetriveNormalSkillData(data.heroIndex).skillID;
                          }
                          else 
                          {
                               npc.currentSkillID = null;
                          }

      if (npc)
      {
        Transform target = RetriveTarget(data.targetID);
        if (target == null)
        {
       
          NetManager.Instance.SendBusinessContent("cwb " + data.targetID);
          return;
        }

        //显示的角色是队友攻击的
        //自己不显示自己的攻击
        if (npcTrans.tag == "Player")
        {
          // For attackers tagged Player, the animation is dropped when any roster entry's
          // teamMateID equals the target ID or its teamId equals the attacker's followId.
          for (int i = 0; i < tInfo.Count; i++)
          {
            if (tInfo[i].teamMateID == data.targetID || tInfo[i].teamId == npc.followId)
            {
              return;
            }
          }
        }
        if (target)
        {
          npc.mAttackTarget = target;
        }
        // City players rotate through three attack actions whatever the server sent: actionID goes
        // 1, 2, 3 and is reset to 1 at the next call. Other NPCs play attackerAction as given.
        if (npc is CityPlayer)
        {
          if (actionID > 3) actionID = 1;
          npc.PlayAction(ActionParamEnum.Mode_Attack + actionID);
          actionID++;
        }
        else
        {
          npc.PlayAction(data.attackerAction);
        }
      }
    }

               /// <summary>
               /// Plays the action named in the message on the attacker; an unknown attacker is
               /// reported with cwb as in UpdateAttack.
               /// </summary>
               void PlayJumpAction(NotifyUpdateAttackMsg data)
               {
                          if (RetriveTarget(data.attackerID) == null)
                          {

                                     NetManager.Instance.SendBusinessContent("cwb " + data.attackerID);
                                     return;
                          }

                          Transform npcTrans = RetriveTarget(data.attackerID);
                          AbstractNpc npc = npcTrans.GetComponent<AbstractNpc>();
                          npc.PlayAction(data.attackerAction);
               }


    /// <summary>
    /// Clears isDamage half a second after UpdateHurt sets it. Each hurt starts its own coroutine,
    /// so with hurts 0.3 s apart the first coroutine clears the flag 0.2 s after the second hurt.
    /// </summary>
    IEnumerator ChangeDamage(AbstractNpc npc)
  {
    yield return new WaitForSeconds(0.5f);
    npc.isDamage = false;
  }

               /// <summary>
               /// Shows the status texts carried in a monster HP message, with cutBloodValue
               /// appended to each text by ShowHurtEffectText.
               /// </summary>
               private void NotifyShowHurtEffect(NotifyMonsterHpMsg msg)
               {
                          Transform target = RetriveTarget(msg.monsterID);
                          if (target)
                          {
                                     ShowHurtEffect(target, msg.cutBloodHurtEffect.hurtEffects, msg.cutBloodHurtEffect.cutBloodValue);
                          }
               }

    /// <summary>
		/// 播放目标受击动画
		/// </summary>
		void UpdateHurt(NotifyUpdateHurtMsg data)
                          {
                                      /** 被别人攻击显示伤害 不显示自己**/
                                      Transform target = RetriveTarget(data.mHurtedInfo.npcID);
                                      // UpdateHurt works in stages: hurt visuals on the target,
                                      // attack texts on the attacker, status text from
                                      // hurtEffectInfo, an HP refresh, then state effects. target
                                      // and attack may each be null, and the later stages test
                                      // them before use or pass them to guarded helpers.
                                      if (target)
                                      {
                                                 /** 伤害类型 */
                                                 AbstractNpc npc = target.GetComponent<AbstractNpc>();
                                                 //被其他玩家攻击的情况下显示受击动画 攻击自己时不显受到伤害动画
                                                 npc.isDamage = true;
                                                 // isDamage is raised now and lowered 0.5 s later by
                                                 // ChangeDamage.
                                                 StartCoroutine(ChangeDamage(npc));
                                                 // Self-inflicted hits, where the attacker and hurt
                                                 // IDs match, still show numbers and effects but play
                                                 // no hurt animation.
                                                 if (npc && data.mAttackInfo.npcID != data.mHurtedInfo.npcID)
                                                 {
                                                            npc.PlayAction(data.mHurtedInfo.actionID);
                                                 }
                                                 if (data.mHurtedInfo.hurtEffects != null)
                                                 {
                                                            ShowHurtEffect(target, data.mHurtedInfo.hurtEffects);
                                                 }
                                                 // A zero hurtNumber skips both the blood animation
                                                 // and the number. The number is drawn at the
                                                 // collider's height with index 0, while effect texts
                                                 // use indices from 1.
                                                 if (data.mHurtedInfo.hurtNumber != 0)
                                                 {
                                                            ViewUtil.ShowHurtDropBloodAnim(target);
                                                            float h = target.GetComponent<CapsuleCollider>().height;
                                                            ViewUtil.ShowCutBlood(target, 0, h, data.mHurtedInfo.hurtNumber, Color.white, Color.white, 1.5f);
                                                 }
                                      }

                                      /** 攻击的情况 */
                                      Transform attack = RetriveTarget(data.mAttackInfo.npcID);
                                      // Attack texts are drawn over the attacker, not the victim.
                                      if (attack && data.mAttackInfo.attackTypes != null)
                                      {
                                                 ShowAttackEffect(attack, data.mAttackInfo.attackTypes);
                                      }

                                      /** 施放技能的情况 */
                                      if (data.hurtEffectInfo != null)
                                      {
                                                 // This first switch only adds floating text, for
                                                 // effectIDs 2 to 8; 0 and 1 produce no text. The
                                                 // matching state effects follow in the second switch
                                                 // after the HP refresh.
                                                 switch (data.hurtEffectInfo.effectID)
                                                 {
                                                            case 0:
                                                                       break;
                                                            case 1:
                                                                       break;
                                                            case 2://眩晕
                                                                       ShowHurtEffect(target, new HurtInfo.HurtEffectType[] { HurtInfo.HurtEffectType.HURT_XUANYUN });
                                                                       break;
                                                            case 3://冰冻
                                                                       ShowHurtEffect(target, new HurtInfo.HurtEffectType[] { HurtInfo.HurtEffectType.HURT_HURT_BINGDONG });
                                                                       break;
                                                            case 4://攻击加速
                                                                       // The speed-up effects, 4 and 5, are labelled on the
                                                                       // attacker rather than the target.
                                                                       ShowAttackEffect(attack, new AttackerInfo.AttackEffectType[] { AttackerInfo.AttackEffectType.ATTACK_QUICK_ATTACK });
                                                                       break;
                                                            case 5://移动加速
                                                                       ShowAttackEffect(attack, new AttackerInfo.AttackEffectType[] { AttackerInfo.AttackEffectType.ATTACK_QUICK_MOVE });
                                                                       break;
                                                            case 6://混乱
                                                                       ShowHurtEffect(target, new HurtInfo.HurtEffectType[] { HurtInfo.HurtEffectType.HURT_HURT_HUNLUAN });
                                                                       break;
                                 case 7://中毒
                                       ShowHurtEffect(target, new HurtInfo.HurtEffectType[] { HurtInfo.HurtEffectType.HURT_POISONING });
                                       break;
                                                            case 8://冰冻（掉血效果）
                                       ShowHurtEffect(target, new HurtInfo.HurtEffectType[] { HurtInfo.HurtEffectType.HURT_FROZENDAMAGE });
                                       break;
                          default:
                                                                       break;
                                                 }
                                      }

                                      // The attacker's entry is added first, and the victim's only
                                      // when the IDs differ, because adding the same key twice
                                      // would throw. A self-inflicted hit therefore yields one
                                      // entry.
                                      Dictionary<string, float> hpDic = new Dictionary<string, float>();
                                      hpDic.Add(data.mAttackInfo.npcID, data.mAttackInfo.hpPercent);
                                      if (data.mAttackInfo.npcID != data.mHurtedInfo.npcID)
                                      {
                                                 hpDic.Add(data.mHurtedInfo.npcID, data.mHurtedInfo.hpPercent);
                                      }
                                      // Both HP displays receive the same dictionary instance.
                                      EventCenter.HandleGameEvent(GameEventType.GAME_REFRESH_OTHER_PLAYER_HP_EVENT, hpDic);
                                      EventCenter.HandleGameEvent(GameEventType.GAME_REFRESH_TARGET_HP_EVENT, hpDic);
                                      if (data.hurtEffectInfo != null)
                                      {
                                                 switch (data.hurtEffectInfo.effectID)
                                                 {
                                                            case 0:
                                                                       break;
                                                            case 1:
                                                                       // Effect 1 applies only to a surviving target. A
                                                                       // Trajectory component is added on demand, and JiTui
                                                                       // receives the target, the attacker and
                                                                       // freezetimerOrDistance.
                                                                       if (data.mHurtedInfo.hpPercent > 0 && target)
                                                                       {
                                                                                  Trajectory t = target.GetComponent<Trajectory>();
                                                                                  //如果有空的则添加一个
                                                                                  if (t == null)
                                                                                  {
                                                                                             t = target.gameObject.AddComponent<Trajectory>();
                                                                                  }
                                                                                  t.JiTui(target, attack, data.hurtEffectInfo.freezetimerOrDistance);
                                                                       }
                                                                       break;
                                                            case 2:
                                                                       // Effects 2 and 3 put a surviving target into IDLE
                                                                       // before starting the yunxuan or bingdong visual for
                                                                       // freezetimerOrDistance.
                                                                       if (data.mHurtedInfo.hpPercent > 0 && target)
                                                                       {
                                                                                  AbstractNpc anpc = target.GetComponent<AbstractNpc>();
                                                                                  anpc.PlayAction(ActionParamEnum.IDLE);
                                                                                  AgentAnimEvents anmevt = target.GetComponent<AgentAnimEvents>();
                                                                                  anmevt.MonsterVFXBySkillID("yunxuan", target, data.hurtEffectInfo.freezetimerOrDistance);
                                                                       }
                                                                       break;
                                                            case 3:
                                                                       if (data.mHurtedInfo.hpPercent > 0 && target)
                                                                       {
                                                                                  AbstractNpc npc = target.GetComponent<AbstractNpc>();
                                                                                  npc.PlayAction(ActionParamEnum.IDLE);
                                                                                  AgentAnimEvents anmevt = target.GetComponent<AgentAnimEvents>();
                                                                                  anmevt.MonsterVFXBySkillID("bingdong", target, data.hurtEffectInfo.freezetimerOrDistance);
                                                                       }
                                                                       break;
                                                            case 4:
                                                                       if (attack)
                                                                       {
                                                                                  AbstractNpc npc = attack.GetComponent<AbstractNpc>();
                                                                                  // Effect 4 sets the attacker's attakerSpeed to 2 and
                                                                                  // starts the attakerspeed visual for
                                                                                  // freezetimerOrDistance.
                                                                                  npc.attakerSpeed = 2;
                                                                                  AgentAnimEvents anmevt = attack.GetComponent<AgentAnimEvents>();
                                                                                  anmevt.MonsterVFXBySkillID("attakerspeed", attack, data.hurtEffectInfo.freezetimerOrDistance);
                                                                       }
                                                                       break;
                                                            case 5:
                                                                       if (attack)
                                                                       {
                                                                                  AgentAnimEvents anmevt = attack.GetComponent<AgentAnimEvents>();
                                                                                  anmevt.MonsterVFXBySkillID("addmovespeed", attack, data.hurtEffectInfo.freezetimerOrDistance);
                                                                       }
                                                                       break;
                                                            case 6:
                                                                       if (target)
                                                                       {
                                                                                  AbstractNpc npc = target.GetComponent<AbstractNpc>();
                                                                                  // Effect 6 calls Scared on the target for
                                                                                  // freezetimerOrDistance, alongside the choas visual.
                                                                                  // Unlike 2 and 3, it does not check hpPercent.
                                                                                  npc.Scared(data.hurtEffectInfo.freezetimerOrDistance);
                                                                                  AgentAnimEvents anmevt = target.GetComponent<AgentAnimEvents>();
                                                                                  anmevt.MonsterVFXBySkillID("choas", target, data.hurtEffectInfo.freezetimerOrDistance);
                                                                       }
                                                                       break;
                                 case 7:
                                       if (target)
                                       {
                                                 AgentAnimEvents anmevt = target.GetComponent<AgentAnimEvents>();
                                                 anmevt.MonsterVFXBySkillID("poisoning", target, data.hurtEffectInfo.freezetimerOrDistance);
                                       }
                                       break;
                                 case 8:
                                       if (target)
                                       {
                                                 AgentAnimEvents anmevt = target.GetComponent<AgentAnimEvents>();
                                                 anmevt.MonsterVFXBySkillID("frozendamage", target, data.hurtEffectInfo.freezetimerOrDistance);
                                       }
                                       break;
                          default:
                                                                       break;
                                                 }
                                      }
                          }

               /// <summary>
               /// 显示伤害效果
               /// </summary>
               void ShowHurtEffect(Transform target, HurtInfo.HurtEffectType[]  hurtEffectType, string number = null)
               {
                            // Guards against a null target, which UpdateHurt can pass, before any
                            // component lookup.
                            if (target)
                                       ShowHurtEffectText(target, hurtEffectType, number);
      }

    /// <summary>
    /// 显示伤害效果 字体的显示
    /// </summary>
  void ShowHurtEffectText(Transform target, HurtInfo.HurtEffectType[] hurtEffectType, string number = null)
    {
                          // Each effect type in the array becomes one floating text at the
                          // collider height, indexed i + 1 so several texts from one hit get
                          // separate indices. The target must carry a CapsuleCollider.
                          float h = target.GetComponent<CapsuleCollider>().height;
                 for (int i = 0; i < hurtEffectType.Length; i++)
                 {
                            // The {0} template is filled with the localized label. The default
                            // case sets it to empty, so types without a case draw nothing.
                            string effect = "{0}";
                            Color start = Color.white;
                            Color end = Color.white;
                            float scale = 1;
                            switch (hurtEffectType[i])
                            {
                                       case HurtInfo.HurtEffectType.HURT_DOUBLE_HIT:
                                                 effect = string.Format(effect, Localization.Instance["baoji"]);
                                                 start = new Color32(251, 232, 118, 255);
                                                 end = new Color32(249, 255, 50, 255);
                                                 scale = 1;
                                                 break;

              case HurtInfo.HurtEffectType.HURT_HUOMIANBAOJI:
                effect = string.Format(effect, Localization.Instance["huomianbaoji"]);
                start = Color.white;
                end = Color.yellow;
                scale = 1;
                break;
              case HurtInfo.HurtEffectType.HURT_MIANYI:
                effect = string.Format(effect, Localization.Instance["mianyishanghai"]);
                start = Color.white;
                end = Color.yellow;
                scale = 1;
                break;
              case HurtInfo.HurtEffectType.HURT_HURT_JIANMIAN:
                effect = string.Format(effect, Localization.Instance["shanghaijianmian"]);
                start = Color.white;
                end = Color.yellow;
                scale = 1;
                break;
              case HurtInfo.HurtEffectType.HURT_NOT_HIT:
                                                 effect = string.Format(effect, Localization.Instance["weimingzhong"]);
                                                 start = new Color32(248, 160, 176, 255);
                                                 end = new Color32(253, 11, 56, 255);
                                                 scale = 1;
                                                 break;
                                       case HurtInfo.HurtEffectType.HURT_SLOW:
                                                 effect = string.Format(effect, Localization.Instance["jiansu"]);
                                                 start = Color.white;
                                                 end = new Color32(120, 121, 122, 255);
                                                 scale = 1;
                                                 break;
              case HurtInfo.HurtEffectType.HURT_XUANYUN:
                                                 effect = string.Format(effect, Localization.Instance["xuanyun"]);
                                                 start = new Color32(255, 76, 0, 255);
                                                 end = new Color32(255, 76, 0, 255);
                                                 scale = 1.2f;
                                                 break;
              case HurtInfo.HurtEffectType.HURT_ZHAOJIA:
                                                 effect = string.Format(effect, Localization.Instance["zhaojia"]);
                                                 start = new Color32(193, 219, 255, 255);
                                                 end = new Color32(86, 127, 248, 255);
                                                 scale = 1;
                                                 break;
                                       case HurtInfo.HurtEffectType.HURT_SHANBI:
                                                 effect = string.Format(effect, Localization.Instance["shanbi"]);
                                                 start = Color.white;
                                                 end = Color.yellow;
                                                 scale = 1;
                                                 break;
                                       case HurtInfo.HurtEffectType.HURT_HURT_BINGDONG:
                                                 effect = string.Format(effect, Localization.Instance["bingdong"]);
                                                 start = Color.white;
                                                 end = new Color32(53, 111, 166, 255);
                                                 scale = 1;
                                                 break;
                                       case HurtInfo.HurtEffectType.HURT_HURT_HUNLUAN:
                                                 effect = string.Format(effect, Localization.Instance["choas"]);
                                                 start = end = new Color32(255, 76, 0, 255);
                                                 scale = 1;
                                                 break;
                                       case HurtInfo.HurtEffectType.HURT_POISONING:
                                                 effect = string.Format(effect, Localization.Instance["poisoning"]);
                                                 start = end = new Color32(0, 255, 44, 255);
                                                 // Poison and frozen-damage texts use a 0.4 scale,
                                                 // smaller than the 1 or 1.2 used by the other cases.
                                                 scale = 0.4f;
                                                 break;
                                       case HurtInfo.HurtEffectType.HURT_FROZENDAMAGE:
                                                 effect = string.Format(effect, Localization.Instance["frozendamage"]);
                                                 start = end = new Color32(255, 111, 255, 255);
                                                 scale = 0.4f;
                                                 break;

                                       default:
                                                 effect = string.Empty;
                                                 start = Color.white;
                                                 end = Color.yellow;
                                                 scale = 1;
                                                 break;
                            }
                            if (!string.IsNullOrEmpty(effect))
                            {
                                       // A number is appended directly after the label with no
                                       // separator; null shows the label alone. ShowCutBlood gets
                                       // 0 as its numeric value in both cases.
                                       if (number == null)
                                       {
                                                 ViewUtil.ShowCutBlood(target, i + 1, h, 0, start, end, scale, effect);
                                       }
                                       else
                                       {
                                                 ViewUtil.ShowCutBlood(target, i + 1, h, 0, start, end, scale, effect + number);
                                       }
                            }
                 }
    }

    /// <summary>
    /// 显示攻击效果 字体的显示
    /// </summary>
  void ShowAttackEffect(Transform target, AttackerInfo.AttackEffectType[] effects)
  {
    // Same null guard as ShowHurtEffect, needed because UpdateHurt passes attack unchecked for
    // effects 4 and 5 in its first switch.
    if (target)
      ShowAttackEffectText(target, effects);
  }

    /// <summary>
    /// 显示攻击效果 字体的显示
    /// </summary>
  void ShowAttackEffectText(Transform target, AttackerInfo.AttackEffectType[] effects)
    {
                          // Mirrors ShowHurtEffectText but uses the localized label directly with
                          // no number appended. Types without a case leave effect empty and are
                          // skipped.
                          float h = target.GetComponent<CapsuleCollider>().height;
                 for (int i = 0; i < effects.Length; i++)
                 {
                            string effect = string.Empty;
                            Color start = Color.white;
                            Color end = Color.white;
                            float scale = 1;
                            switch (effects[i])
                            {
                                       case AttackerInfo.AttackEffectType.ATTACK_ADD_EXTRA_ATTACK:
                                                 effect = Localization.Instance["fujiagongji"];
                                                 start = Color.white;
                                                 end = Color.yellow;
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_GET_BLOOD:
                                                 effect = Localization.Instance["xixue"];
                                                 start = new Color32(248, 96, 0, 255);
                                                 end = new Color32(255, 0, 5, 255);
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_GET_LAN:
                                                 effect = Localization.Instance["xilan"];
                                                 start = new Color32(151, 178, 255, 255);
                                                 end = new Color32(43, 88, 253, 255);
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_SKILL_HANBINGLINGYU:
                                                 effect = Localization.Instance["hanbinglingyu"];
                                                 start = Color.white;
                                                 end = Color.yellow;
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_GET_LIVE:
                                  effect = Localization.Instance["touqushengming"];
                                                 start = Color.green;
                                                 end = Color.green;
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_GET_POWER:
                                  effect = Localization.Instance["touqufali"];
                                                 start = Color.green;
                                                 end = Color.green;
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_ONE_ATACK:
                                  effect = Localization.Instance["zhimingyiji"];
                                                 start = new Color32(255, 212, 255, 255);
                                                 end = new Color32(255, 216, 0, 255);
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_YASUI_DAMAGE:
                                  effect = Localization.Instance["yasuidaji"];
                                  start = new Color32(239, 253, 149, 255);
                                  end = new Color32(255, 105, 105, 255);
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_QUICK_ATTACK:
                                  effect = Localization.Instance["atkquick"];
                                                 start = Color.white;
                                                 end = Color.yellow;
                                                 scale = 1;
                                                 break;
                                       case AttackerInfo.AttackEffectType.ATTACK_QUICK_MOVE:
                                  effect = Localization.Instance["mvquick"];
                                                 start = Color.white;
                                                 end = Color.yellow;
                                                 scale = 1;
                                                 break;
                                       default:
                      break;
                            }
                            if (!string.IsNullOrEmpty(effect))
                            {
                                       ViewUtil.ShowCutBlood(target, i + 1,h,0, start, end, scale, effect);
                            }
                 }
    }

  /// <summary>
  /// 播放喝药动画
  /// </summary>
  void UpdateDrinkAction(NotifyUpdateUseBuffMsg msg)
    {
      // Shows the recovery effect on whatever RetriveTarget resolves, which is null for an unknown
      // attacker ID.
      Transform npcTrans = RetriveTarget(msg.attackerID);
      
      ViewUtil.ShowRecoverEffect(npcTrans); 
    }

    /// <summary>
    /// 播放技能攻击动作
    /// </summary>
    void UpdatePlaySkillAction(NotifyUpdateUseSkillMsg msg)
    {
      // Unlike UpdateAttack, an unknown attacker is ignored here rather than reported with cwb.
      // The previous attack target is kept when the new target is unknown, and the skill ID is
      // stored on the NPC before PlaySkillAction runs.
      Transform npcTrans = RetriveTarget(msg.attackerID);
      if (npcTrans)
      {
        AbstractNpc npc = npcTrans.GetComponent<AbstractNpc>();
        if (npc)
        {
          Transform target = RetriveTarget(msg.targetID);
          if (target)
          {
            npc.mAttackTarget = target;
          }
          npc.currentSkillID = msg.skillID;
          //播放技能动作
          npc.PlaySkillAction(msg.actionID);
                                     Debug.LogWarning(npc.name + "----" +msg.skillID+"----"+msg.actionID);
        }
      }
    }

    /// <summary>
    /// 选中Target进行选择伤害计算
    /// </summary>
    void CalculateHurt(SkillData data)
    {
      // Dispatches on the quick key last stored by HandleTouchOperateSkillEvent. Normal and skill
      // keys go to HandleAttack, and potion keys request eating the item at Index, which must
      // parse as an integer or int.Parse throws. Other key types do nothing.
      if (UserData.Instance.currentQuickKey == null)
        return;
      switch (UserData.Instance.currentQuickKey.keyType)
      {
        case OperateInfo.QuickKeyType.NORMAL_KEY:
        case OperateInfo.QuickKeyType.SKILL_KEY:
          HandleAttack(data);
          break;
        case OperateInfo.QuickKeyType.YAO_KEY:
          mFightProxy.RequestEatYao(int.Parse(UserData.Instance.currentQuickKey.Index));
          break;
      }
    }

    void HandleAttack(SkillData data)
    {
      // Buff skills always target the local user's own ID and bypass the isReportHurt and key-type
      // checks below.
      if (data.isBuffSkill)
      {
        mFightProxy.RequestSkillHurt(UserData.Instance.UserUniqueID, data.skillID);
        return;
      }

      if (data == null || !data.isReportHurt)
      {
        return;
      }

      // Normal attacks need a selected TargetNpc. Skill attacks are reported from here only when
      // singleAttack is set; other skills send nothing from this method.
      if (UserData.Instance.currentQuickKey.keyType == OperateInfo.QuickKeyType.NORMAL_KEY)
      {
        if (UserData.Instance.myPlayer.TargetNpc != null)
        {
          mFightProxy.RequestNormalHurt(UserData.Instance.myPlayer.TargetNpc.NpcID);
        }
      }
      else if (UserData.Instance.currentQuickKey.keyType == OperateInfo.QuickKeyType.SKILL_KEY && data.singleAttack)
      {
        mFightProxy.RequestSkillHurt(UserData.Instance.myPlayer.TargetNpc.NpcID, data.skillID);
      }
    }

    /// <summary>
    /// Each press selects the next entry of Close123list as TargetNpc. The list is rebuilt when the
    /// cycle has run past its end or the entity count has changed since the last build. With
    /// candidates A at 3, B at 7 and C at 12 units, presses select A, B and C, and the fourth press
    /// rebuilds and selects the nearest again.
    /// </summary>
    void HandleChangeTargetEvent()
    {
      int count = monsterDic.Count + monsterFollowDic.Count + netPlayerDic.Count;
      if (clickCount >= Close123list.Count|| Close123list.Count < 0 || count != npcCount)
      {
        clickCount = 0;
        RetriveClose123Target();
      }
            
           
                          if (Close123list.Count > 0)
                          {
                                     // The chosen candidate's distance is checked again because it
                                     // may have moved since the list was built. Beyond
                                     // maxDistance, the list is rebuilt and its nearest entry
                                     // taken, which leaves clickCount at 1.
                                     float dis = Vector3.Distance(Close123list[clickCount].transform.position, UserData.Instance.myPlayer.transform.position);
                                     Close123list[clickCount].distance = dis;
                                     if (dis > maxDistance)
                                     {
                                                RetriveClose123Target();
                                                clickCount = 0;
                                                if (Close123list.Count > 0)
                                                {
                                                           UserData.Instance.myPlayer.TargetNpc = Close123list[clickCount++];
                                                }
                                     }
                                     else {
                                
                                     UserData.Instance.myPlayer.TargetNpc = Close123list[clickCount];
                                                clickCount++;

                                     }

                       }
               
    }

    /// <summary>
    /// Validates the target for a skill-button press, then sends the operate command. A target
    /// chosen earlier is checked against the level rules for players, team membership and the
    /// skill's attackRadius. Without one, the nearest wild monster in range is picked and becomes
    /// TargetNpc. A raycast toward the target then decides between the blocked tip and the request.
    /// </summary>
    void HandleTouchOperateSkillEvent(SkillDataAndOperateInfo info)
  {
                          Transform myself = UserData.Instance.myPlayer.transform;
                          AbstractNpc targetNpc = UserData.Instance.myPlayer.TargetNpc;
                          //如果手动设置TargetNpc
                          if (targetNpc != null)
                          {
                                     if (targetNpc.tag == "NetPlayer")
                                     {
                                    // NetPlayer targets are refused when the local user's
                                    // CurrentGameLevel is 1 or its Level is below 5, or when the
                                    // same holds for the target. The target's level is a string
                                    // and must parse as an integer.
                                    if (UserData.Instance.CurrentGameLevel == 1)
                                    {
                                        ViewUtil.ShowFloatTip(Localization.Instance["floatText2"]);
                                        return;
                                    }
                                    else if (UserData.Instance.Level < 5)
                                    {
                                        ViewUtil.ShowFloatTip(string.Format(Localization.Instance["floatText24"],UserData.Instance.Level.ToString()));
                                        return;
                                    }
                                    else
                                    {
                                        NetPlayer player = targetNpc as NetPlayer;
                                        if (player.otherData.CurrentGameLevel == 1)
                                        {
                                            ViewUtil.ShowFloatTip(Localization.Instance["floatText20"]);
                                            return;
                                        }
                                        else if (Int32.Parse(player.otherData.level) < 5)
                                        {
                                            ViewUtil.ShowFloatTip(string.Format(Localization.Instance["floatText25"],player.otherData.level));
                                            return;
                                        }
                                    }
                           }
                                     //队友不能攻击
                                     for (int i = 0; i < tInfo.Count; i++)
                                     {
                                                // A target matches a teammate either by its own ID
                                                // or, for a pet, by its owner's followId.
                                                if (tInfo[i].teamMateID == targetNpc.NpcID||tInfo[i].teamMateID == targetNpc.followId)
                                                {
                                                           ViewUtil.ShowFloatTip(Localization.Instance["floatText3"]);
                                                           return;
                                                }
                                     }

                                     //技能攻击范围之外
                                     float dis = Vector3.Distance(targetNpc.transform.position, UserData.Instance.myPlayer.transform.position);
                                     // Range is measured in 3D from the local player; a target 9.5
                                     // units away fails a skill with attackRadius 8.
                                     if (dis > info.SkillData.attackRadius)
                                     {
                                                ViewUtil.ShowFloatTip(Localization.Instance["floatText4"]);
                                                return;
                                     }
                          }
                          else //如果没有设置targetnpc
                          {
                                     targetNpc =RetriveCloseTarget(info.SkillData);
                                     if (targetNpc == null)
                                     {
                                                ViewUtil.ShowFloatTip(Localization.Instance["floatText5"]);
                                                return;
                                     }
                                     //队友不能攻击
                                     for (int i = 0; i < tInfo.Count; i++)
                                     {
                                                if (tInfo[i].teamMateID == targetNpc.NpcID || tInfo[i].teamMateID == targetNpc.followId)
                                                {
                                                           ViewUtil.ShowFloatTip(Localization.Instance["floatText3"]);
                                                           return;
                                                }
                                     }

                                     // Only an auto-picked target is stored here; a manually
                                     // chosen one is already TargetNpc.
                                     UserData.Instance.myPlayer.TargetNpc = targetNpc;
                          }
                          Vector3 dir = targetNpc.transform.position - UserData.Instance.myPlayer.transform.position;
                          Ray ray = new Ray(UserData.Instance.myPlayer.transform.position, dir);
                          RaycastHit hit;
                          // Casts from the player toward the target on every layer except layer 8,
                          // with no distance limit, and the first collider hit decides. A Wall tag
                          // shows the blocked tip. Any other hit sends operateCommand and the
                          // target ID separated by a space. No hit sends nothing.
                          if (Physics.Raycast(ray, out hit, Mathf.Infinity, ~(1 << 8)))
                          {

                                     if (hit.collider.tag == "Wall")
                                     {
                                                ViewUtil.ShowFloatTip(Localization.Instance["floatText23"]);
                                     }
                                     else
                                     { 
                                                mFightProxy.RequestInfo(string.Format("{0} {1}", info.OperateInfo.operateCommand, targetNpc.NpcID));
                         
                                     }
                          }
                          // Reached whether or not the request went out. The quick key is stored
                          // for CalculateHurt and the VFX handlers, which read its keyType and
                          // keyID, and the shield event fires.
                          UserData.Instance.currentQuickKey = info.OperateInfo;
                          EventCenter.HandleGameEvent(GameEventType.GAME_SHIELD_SKILL_OPERATE_EVENT, null);
               }

  /// <summary>
  /// Area hit for non-single VFX: collects IDs around data.currentPos and sends them with the
  /// current quick key's keyID. Distance is measured on the XZ plane only, so height differences
  /// are ignored. Single VFX do nothing here.
  /// </summary>
  void CalculateVfxHurt(VFXData data)
  {
    if(data.isSingle)
    {}
  
    else
    {
      //多目标
      Vector2 currentPos = new Vector2(data.currentPos.x, data.currentPos.z);
      List<string> ids = new List<string>();
      foreach (var item in monsterDic.Values)
      {
        if (item == null)
          continue;
        // A centre at (0, 5, 0) and a monster at (3, 0, 4) give a distance of 5, which counts as a
        // hit when vialdRadius exceeds 5.
        float dis = Vector2.Distance(currentPos, new Vector2(item.transform.position.x, item.transform.position.z));
        if (dis < data.vialdRadius)
        {
          ids.Add(item.NpcID);
        }
      }
      foreach (var item in monsterFollowDic.Values)
      {
        // Pets of teammates and of the local user are excluded, while wild monsters of every grade
        // are included.
        if (item != null && !teamProxy.IsTeammate(item.followId) && (item.followId != UserData.Instance.UserUniqueID))
        {
        float dis = Vector2.Distance(currentPos, new Vector2(item.transform.position.x, item.transform.position.z));
        if (dis < data.vialdRadius)
        {
          ids.Add(item.NpcID);
        }
      }
      }
      foreach (var item in netPlayerDic.Values)
      {
        if (item == null)
          continue;
        float dis = Vector2.Distance(currentPos, new Vector2(item.transform.position.x, item.transform.position.z));
        // Players are hit only when the local user's CurrentGameLevel is not 1, its Level is at
        // least 5, and the player's own CurrentGameLevel is not 1. The target's level is not
        // checked here.
        if (UserData.Instance.CurrentGameLevel == 1 || UserData.Instance.Level < 5)
        {
          continue;
        }
        else if (dis < data.vialdRadius)
        {
          if(item.otherData.CurrentGameLevel != 1)
          {
           ids.Add(item.NpcID);
          }
        }
      }
      // Each ID is followed by an asterisk: a and b give a*b*. No hits give an empty string, which
      // is still sent.
      string targetIDs = string.Empty;
      for (int i = 0; i < ids.Count; i++)
      {
        targetIDs = string.Format("{0}{1}*", targetIDs, ids[i]);
      }

      mFightProxy.RequestSkillHurt(targetIDs, UserData.Instance.currentQuickKey.keyID);
    }
  }

    /// <summary>
    /// Collects wild monsters and non-team, non-own pets within vialdRadius of the local player in
    /// 3D, excluding grade type 99, and sends them as one skill-hurt request. No network players
    /// are included. An empty result shows the NOChaoFengTarget tip and still sends the request
    /// with an empty ID string.
    /// </summary>
    void ChooseInsideUnitCircleMonster(VFXData data)
    {
        List<string> ids = new List<string>();
        foreach (var item in monsterDic.Values)
        {
            if (item == null)
                continue;
            float dis = Vector3.Distance(UserData.Instance.myPlayer.transform.position,item.transform.position);
            if (item.monsterInfo.monsterGradeType != 99 && dis < data.vialdRadius)
            {
                ids.Add(item.NpcID);
            }
        }
        foreach (var item in monsterFollowDic.Values)
        {
            if (item != null && !teamProxy.IsTeammate(item.followId)&&(item.followId != UserData.Instance.UserUniqueID))
            {
                float dis = Vector3.Distance(UserData.Instance.myPlayer.transform.position, item.transform.position);
                if (item.monsterInfo.monsterGradeType != 99 && dis < data.vialdRadius)
                {
                    ids.Add(item.NpcID);
                }
            }
        }
        string targetIDs = string.Empty;
        if (ids.Count != 0)
        {
            for (int i = 0; i < ids.Count; i++)
            {
                targetIDs = string.Format("{0}{1}*", targetIDs, ids[i]);
            }
        }
        else
        {
            ViewUtil.ShowFloatTip(Localization.Instance["NOChaoFengTarget"]);
        }
        
        mFightProxy.RequestSkillHurt(targetIDs, UserData.Instance.currentQuickKey.keyID);
    }

    /// <summary>
    /// Gathers network players that TeamProxy reports as teammates within vialdRadius and sends
    /// them after the local player's own ID: me*a*b* for two teammates, or me* for none.
    /// </summary>
    void ChooseTeammate(VFXData data)
    {
        List<string> ids = new List<string>();
        foreach (var item in netPlayerDic.Values)
        {
            if (item != null && teamProxy.IsTeammate(item.NpcID))
            {
                float dis = Vector3.Distance(UserData.Instance.myPlayer.transform.position, item.transform.position);
                if (dis < data.vialdRadius)
                {
                    ids.Add(item.NpcID);
                }
            }
        }
        string targetIDs = string.Empty;
        for (int i = 0; i < ids.Count; i++)
        {
            targetIDs = string.Format("{0}{1}*", targetIDs, ids[i]);
        }

        mFightProxy.RequestSkillHurt(UserData.Instance.myPlayer.NpcID + "*" + targetIDs, UserData.Instance.currentQuickKey.keyID);
    }

    /// <summary>
    /// For each player in the sync message, an unknown ID is spawned only if its blood is above 0,
    /// and a known one is walked to the reported position. A null placeholder from a load in
    /// progress counts as known and is skipped by the Unity null test.
    /// </summary>
    void NotifyNetPlayerEnter(object data)
    {
        TongbuFlushMsg msg = data as TongbuFlushMsg;
        for (int i = 0; i < msg.otherPlayerDataList.Count; i++)
        {
            OtherPlayerData player = msg.otherPlayerDataList[i];
            if (!netPlayerDic.ContainsKey(player.playerID))
            {
                if (player.blood > 0)
                {
                    CreateNetPlayer(player);
                }
            }
            else
            {
                NetPlayer tmpNetPlayer = netPlayerDic[player.playerID];
                if (tmpNetPlayer)
                {
                    tmpNetPlayer.SetTarget(player.position);
                }
            }
        }
    }

    /// <summary>
    /// Announces friends found in the private chat list, then loads the hero model asynchronously
    /// and registers the NetPlayer when the model arrives. The null placeholder added after the
    /// load call marks the ID as taken, so enter and move messages do not spawn it twice. If the
    /// callback already ran, ContainsKey is true and the real component is kept.
    /// </summary>
    void CreateNetPlayer(OtherPlayerData player)
    {
                          // Scans the private chat list for this player; at most one match is
                          // acted on because both branches break.
                          for (int i = 0; i < ProxyManager.Instance.RetrieveProxy<ChatProxy>().wholePrivateChatList.Count; i++)
                          {
                                     if (player.playerID.Equals(ProxyManager.Instance.RetrieveProxy<ChatProxy>().wholePrivateChatList[i].otherPlayerID))
                                     {
                                                // The online notice is raised once per friend. A
                                                // friend seen again only refreshes the online state
                                                // and is spawned like anyone else.
                                                if (hasonlinefriends.Contains(player.playerID))
                                                {
                                                           EventCenter.HandleGameEvent(GameEventType.GAME_REFRESH_FRIEND_ONLINE_EVENT, player.playerID);
                                                           break;
                                                }
                                                else
                                                {
                                                           hasonlinefriends.Add(player.playerID);
                                                           EventCenter.HandleGameEvent(GameEventType.GAME_REFRESH_PRCHAT_BUTTON_VIEW_EVENT, new PrivateChatInfo(player.playerID, SingleChatInfo.systemNametext, string.Format(Localization.Instance["youfriendonline"], player.userName), ChatNameType.systemName));
                                                           EventCenter.HandleGameEvent(GameEventType.GAME_REFRESH_FRIEND_ONLINE_EVENT, player.playerID);

                                                           break;
                                                }
                                     }

                          }
                          PlayerHeroInfo pHeroInfo = DataManager.Instance.RetrivePlayerHeroInfo(player.heroIndex);
    
    ModelManager.Instance.AsynLoadModel(pHeroInfo.CityModelPath, delegate(GameObject model)
    {
      NetPlayer npc = model.GetComponent<NetPlayer>();
      if (npc == null)
      {
        npc = model.AddComponent<NetPlayer>();
      }

      // The NavMeshAgent is off while the position is set and on again afterwards, so the agent
      // takes the spawn point as its starting place.
      model.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
      model.name = string.Format("网络玩家:{0}", player.playerID);
      model.transform.parent = transform;
      model.transform.position = player.position;
      model.gameObject.tag = "NetPlayer";
      // Replaces the placeholder; the indexer also adds the key if the entry was removed while the
      // model was loading.
      netPlayerDic[player.playerID] = npc;
      npc.Init(player, pHeroInfo.HeroIndex.ToString());
      model.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
      ViewUtil.ShowMonsterName(model.transform, player.userName, pHeroInfo.ModelHeigh, player.playerID,true,player.blood,-1, player.level, player.teamState);
    });

    if (!netPlayerDic.ContainsKey(player.playerID))
    {
      netPlayerDic.Add(player.playerID, null);
    }
  }

    /// <summary>
    /// Handles the periodic movement sync. Unknown players are spawned only when alive and within
    /// 20 units of the local player. Known ones get an HP refresh, new data and a team-tag event.
    /// They are then either walked to their new position or, at 20 units or more, destroyed and
    /// removed.
    /// </summary>
    void NotifyNetPlayerMove(object data)
    {
        NotifyNetPlayerMsg msg = data as NotifyNetPlayerMsg;
        for (int i = 0; i < msg.otherPlayerDataList.Count; i++)
        {
            OtherPlayerData player = msg.otherPlayerDataList[i];
            if (!netPlayerDic.ContainsKey(player.playerID))
            {
                if (player.blood > 0 && UserData.Instance.myPlayer != null)
                {
                    float dis = Vector3.Distance(UserData.Instance.myPlayer.transform.position, player.position);
                    if (dis < 20)
                    {
                        CreateNetPlayer(player);
                    }
                }
            }
            else
            {
                NetPlayer tmp = netPlayerDic[player.playerID];
                // HP is refreshed from the message even while the entry is still a null
                // placeholder.
                HandleHpChange(player.playerID,player.blood);
                if (tmp!=null&&player!=null)
                {
                    // Runs before the distance check, so a player about to be removed still has
                    // its data updated.
                    tmp.ReSetOtherPlayerData(player);
                }
                //同步队伍状态
                EventCenter.HandleGameEvent(GameEventType.GAME_NOTIFY_REFRESH_PLAYER_TEAMTAG_EVENT, player);
                if (tmp)
                {
                    // The 20-unit cut-off matches the spawn radius. A player at exactly 20 is
                    // dropped and not created again until it comes back under 20.
                    float dis = Vector3.Distance(UserData.Instance.myPlayer.transform.position, tmp.transform.position);
                    if (dis >= 20)
                    {
                        // The loop only destroys the model, and the entry is removed after it,
                        // because changing a dictionary while enumerating it throws.
                        foreach (var item in netPlayerDic)
                        {
                            if (item.Key == player.playerID)
                            {
                                Destroy(item.Value.gameObject);
                            }
                        }
                        netPlayerDic.Remove(tmp.NpcID);
                        // continue skips SetTarget for the removed player.
                        continue;
                    }
                    if (tmp)
                    {
                        tmp.SetTarget(player.position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs the other player's blood value with the local user's CurrentHP in one dictionary for
    /// the HP display.
    /// </summary>
    void HandleHpChange(string playerid, float currentHp)
    {
        Dictionary<string, float> hpDic = new Dictionary<string, float>();
        hpDic.Add(playerid, currentHp);
        hpDic.Add(UserData.Instance.UserUniqueID, UserData.Instance.CurrentHP);
        EventCenter.HandleGameEvent(GameEventType.GAME_REFRESH_OTHER_PLAYER_HP_EVENT, hpDic);
    }

    /// <summary>
    /// Removes and destroys the leaving player's model if one is registered, then removes the pets
    /// it owned.
    /// </summary>
    void NotifyNetPlayerExit(object data)
    {
        NotifyNetPlayerExitMsg msg = data as NotifyNetPlayerExitMsg;
        if (msg != null && !string.IsNullOrEmpty(msg.exitAccount) && netPlayerDic.ContainsKey(msg.exitAccount))
        {
            NetPlayer exitNPC = netPlayerDic[msg.exitAccount];
            netPlayerDic.Remove(msg.exitAccount);
            if (exitNPC != null)
                Destroy(exitNPC.gameObject);
        }
        // Pets of the exiting account are removed even when the account had no player entry.
        HandleRemoveMonster(msg.exitAccount);
    }

    /// <summary>
    /// Destroys loaded player models, then empties the dictionary once enumeration has finished,
    /// which drops placeholders too.
    /// </summary>
    void ClearAllNetPlayer()
    {
        foreach (var item in netPlayerDic)
        {
            if (item.Value != null)
                Destroy(item.Value.gameObject);
        }
        netPlayerDic.Clear();
    }

    /// <summary>
    /// Wild monsters are handed back through EnqueueModel instead of being destroyed, and are taken
    /// out of the target-cycling list first.
    /// </summary>
    void ClearAllMonster()
    {
        foreach (var item in monsterDic)
        {
            if (item.Value != null)
            {
                Close123listRemove(item.Value);
                item.Value.EnqueueModel();
            }
        }
        monsterDic.Clear();
    }

    void ClearAllFollow()
    {
        foreach (var item in monsterFollowDic)
        {
            if (item.Value != null)
            {
                item.Value.EnqueueModel();
            }
        }
        monsterFollowDic.Clear();
    }

    /// <summary>
    /// Forgets the ID only; the model is neither destroyed nor pooled, and Close123list is not
    /// touched.
    /// </summary>
    void HandleRemoveNetPlayerFromDic(string npci)
    {
        if (netPlayerDic.ContainsKey(npci))
        {
            netPlayerDic.Remove(npci);
        }
    }

    /// <summary>
    /// Removes the ID from the first dictionary that holds it, checking wild monsters, then pets,
    /// then players, and destroys its model. Pets are not taken out of Close123list here.
    /// </summary>
    void NotifyTargetNotHave(string id)
    {
                          if (monsterDic.ContainsKey(id))
                          {

                                     foreach (var item in monsterDic)
                                     {
                                                if (item.Key == id && item.Value != null)
                                                {
                                                           Close123listRemove(item.Value);
                                                           // Destroyed outright rather than pooled, unlike the
                                                           // clear handlers.
                                                           Destroy(item.Value.gameObject);
                                                }
                                     }
                                     monsterDic.Remove(id);
                          }
                          else if (monsterFollowDic.ContainsKey(id))
                          {
                                     foreach (var item in monsterFollowDic)
                                     {
                                                if (item.Key == id && item.Value != null)
                                                {
                                                           Destroy(item.Value.gameObject);
                                                }
                                     }
                                     monsterFollowDic.Remove(id);
                          }
                          else if (netPlayerDic.ContainsKey(id))
                          {
                                     foreach (var item in netPlayerDic)
                                     {
                                                if (item.Key == id && item.Value != null)
                                                {
                                                           Close123listRemove(item.Value);
                                                           Destroy(item.Value.gameObject);
                                                }
                                     }
                                     netPlayerDic.Remove(id);
                          }
               }


    /// <summary>
    /// Pools the player's model with EnqueueModel and removes it from both the target list and the
    /// dictionary, then removes its pets.
    /// </summary>
    void HandleRemoveNetPlayer(string npci)
    {
        foreach (var item in netPlayerDic)
        {
            if (item.Key == npci && item.Value != null)
            {
                Close123listRemove(item.Value);
                item.Value.EnqueueModel();
            }
        }      
        // Dictionary.Remove on a missing key returns false without throwing, so an unknown ID
        // passes through harmlessly.
        netPlayerDic.Remove(npci);
        HandleRemoveMonster(npci);
    }

    /// <summary>
    /// Destroys each pet whose followId equals npci. The key recorded last is removed after the
    /// loop, since the dictionary cannot change during enumeration.
    /// </summary>
    void HandleRemoveMonster(string npci)
    {
        string removeKey = null;
        foreach (var item in monsterFollowDic)
        {
            if (item.Value != null && item.Value.followId == npci)
            {
                removeKey = item.Key;
                Destroy(item.Value.gameObject);
            }
        }
        if (removeKey != null)
        {
            monsterFollowDic.Remove(removeKey);
        }
    }

    /// <summary>
    /// Creates or refreshes each monster in the list; a null SMonsterList ends the loop before it
    /// starts.
    /// </summary>
    void RefreshMonstorInfo(object data)
    {
        MonsterMsg msg = data as MonsterMsg;
        for (int i = 0; msg.SMonsterList != null && i < msg.SMonsterList.Count; i++)
        {
            MonsterInfo monster = msg.SMonsterList[i];
            CreateMonster(monster);
        }
    }

    /// <summary>
    /// Loads the model for the TreasureChestMonster-Blue key and places it beside the local player.
    /// The model is not stored in any dictionary, so RetriveTarget, the clear handlers and the
    /// timed checks do not reach it.
    /// </summary>
    void CreateMyPickMoneyMonster()
    {
        NPCHeroInfo heroinfo = DataManager.Instance.RetriveNpcByModelKey("TreasureChestMonster-Blue");
        ModelManager.Instance.AsynLoadModel(heroinfo.CityModelPath, delegate (GameObject model)
        {
            model.transform.parent = transform;
            NavMeshAgent nav = model.GetComponent<NavMeshAgent>();
            if (nav)
            {
                nav.enabled = false;
            }
            // Subtracting (-2, 0, 2) moves it +2 along x and -2 along z: a player at (10, 0, 10)
            // gives (12, 0, 8).
            model.transform.position = UserData.Instance.myPlayer.transform.position - new Vector3(-2, 0, 2);
            if (nav)
            {
                nav.enabled = true;
            }
            model.tag = "EnemyTag";
            MyPickMoneyMonster monster = model.GetComponent<MyPickMoneyMonster>();
            if (monster == null)
            {
                monster = model.AddComponent<MyPickMoneyMonster>();
            }
            monster.Init(null, heroinfo.ModelIDKey);
            //显示怪物名称
            ViewUtil.ShowMonsterName(model.transform, "我的捡金币小能手", heroinfo.ModelHeigh,
        "0000", true, 1, 1, "1", MonsterType.LOOKER, false);
            //显示跟随图标
            monster.ShowFollowIcon();
            //给npc命名
            model.name = "MyPickMoneyMonster";
        });

    }

    /// <summary>
    /// Entry point for wild monsters and pets. A missing followId means a wild monster kept in
    /// monsterDic; otherwise it is a pet in monsterFollowDic. New IDs get a null placeholder and an
    /// asynchronous load. Known, loaded IDs are initialised again in place, so repeated refreshes
    /// reuse the same model.
    /// </summary>
    void CreateMonster(MonsterInfo monster)
    {
    
        NPCHeroInfo heroinfo = DataManager.Instance.RetriveNpcByModelKey(monster.ModelIDKey);//获得该模型的信息
        if (string.IsNullOrEmpty(monster.followId))
        {
            if (!monsterDic.ContainsKey(monster.MonsterID))//如果怪兽列表中没有该怪物
            {
                // An unknown model key stops creation before any placeholder is stored.
                if (heroinfo == null)
                {
                    return;
                }
                monsterDic.Add(monster.MonsterID, null);                //把它加入到字典中
                MonsterModelLoad(heroinfo, monster);                  //读取该模型
            }
            else if (monsterDic[monster.MonsterID] != null)//如果列表中有该怪物，把列表中的旧数据更新
            {
                // A null placeholder, meaning the load is pending, matches neither branch and is
                // left for MonsterModelLoad to fill.
                Monster m = monsterDic[monster.MonsterID].GetComponent<Monster>();   //取得字典中的怪物
                m.Init(monster, heroinfo.ModelIDKey);
                monsterDic[monster.MonsterID] = m;
            }

                          // Grade type 99 and above raises the top-state event with the monster's
                          // MStateType on every call, including refreshes of an existing monster.
                          if (monster.monsterGradeType >= 99)
                          {
                                     FollowStateInfo state = new FollowStateInfo();
                                     state.uniqueID = monster.MonsterID;
                                     state.modelHeight = heroinfo.ModelHeigh;
                                     state.stateList = new List<NpcStateInfo>();
                                     state.stateList.Add(new NpcStateInfo(monster.MStateType));
                                     EventCenter.HandleGameEvent(GameEventType.GAME_TOP_NPC_STATE_CREATE_EVENT, state);
                          }
         
        }
        else
        {
            // Pets are accepted only if their owner is the local user or already has an entry in
            // netPlayerDic, placeholder included.
            if (!netPlayerDic.ContainsKey(monster.followId) && monster.followId != UserData.Instance.UserUniqueID)
            {
                return;
            }
            if (!monsterFollowDic.ContainsKey(monster.MonsterID))
            {
                if (heroinfo == null)
                {
                    return;
                }
                monsterFollowDic.Add(monster.MonsterID, null);
                MonsterModelLoad(heroinfo, monster);
            }
            else if (monsterFollowDic[monster.MonsterID] == null)
            {
                // A null placeholder is a pet still loading; only a destroyed model is loaded again.
                if (!ReferenceEquals(monsterFollowDic[monster.MonsterID], null))
                    MonsterModelLoad(heroinfo, monster);
            } 
            else
            {
                Monster m = monsterFollowDic[monster.MonsterID].GetComponent<Monster>();
                
                m.Init(monster, heroinfo.ModelIDKey);
                monsterFollowDic[monster.MonsterID] = m;
                                     if (netPlayerDic.ContainsKey(monster.followId) && netPlayerDic[monster.followId] != null)
                                     {
                                                name = string.Format(Localization.Instance["followName"], netPlayerDic[monster.followId].otherData.userName);
                                     }
                                     else
                                     {
                                                name = monster.MonsterName;
                                     }
                                     
            }
        }
    }

    /// <summary>
    /// The callback places the model, sets up its components and registers it once the model
    /// arrives, replacing the placeholder that CreateMonster stored.
    /// </summary>
    void MonsterModelLoad(NPCHeroInfo heroinfo, MonsterInfo monster)
    {
      ModelManager.Instance.AsynLoadModel(heroinfo.CityModelPath, delegate (GameObject model)
        {
            model.transform.parent = transform;
            NavMeshAgent nav = model.GetComponent<NavMeshAgent>();
                          if (nav)
                          {
                                     nav.enabled = false;
                          }
                          // Wild monsters spawn at MonPos and the local user's pet at the player.
                          // Another player's pet appears at its loaded owner, and falls back to
                          // MonPos while the owner is still a placeholder.
                          if (string.IsNullOrEmpty(monster.followId))
                          {
                            model.transform.position = monster.MonPos;
                          }
                          else if (monster.followId == UserData.Instance.UserUniqueID)
                          {
                                     model.transform.position = UserData.Instance.myPlayer.transform.position;
                          }
                          else if (netPlayerDic.ContainsKey(monster.followId) && netPlayerDic[monster.followId] != null)
                          {
                                     model.transform.position = netPlayerDic[monster.followId].gameObject.transform.position;
                          }
                          else
                          {
                                     model.transform.position = monster.MonPos;
                          }
                          if (nav)
                          {
                                     nav.enabled = true;
                          }
                          // Every model is tagged EnemyTag here, and switched to CityNpc at the
                          // end when its model path contains NPC.
                          model.tag = "EnemyTag";
                          Monster npc = model.GetComponent<Monster>();
                          if (npc == null)
                          {
                                     npc = model.AddComponent<Monster>();
                          }
                          npc.Init(monster, heroinfo.ModelIDKey);
                string mName=null;
                          if (string.IsNullOrEmpty(monster.followId))
                          {
                                     // Indexer assignment replaces the placeholder, or adds the
                                     // key again if the entry was removed while the model was
                                     // loading.
                                     monsterDic[monster.MonsterID] = npc;
                                     ViewUtil.ShowMonsterName(model.transform, monster.MonsterName, heroinfo.ModelHeigh, monster.MonsterID, true, 1, monster.monsterGradeType, monster.LV, monster.type);
                          }
                          else
                          {
                                     monsterFollowDic[monster.MonsterID] = npc;
                                     // The local user's own pet gets the mfollowName label and a
                                     // follow icon. Other pets are labelled with their owner's
                                     // name through followName, or with MonsterName when the owner
                                     // has not loaded.
                                     if (monster.followId == UserData.Instance.UserUniqueID)
                                     {
                                               mName = Localization.Instance["mfollowName"];
                                     }
                                     else if (netPlayerDic.ContainsKey(monster.followId) && netPlayerDic[monster.followId] != null)
                                     {
                                         mName = string.Format(Localization.Instance["followName"], netPlayerDic[monster.followId].otherData.userName);
                                     }
                                     else
                                     {
                                       mName = monster.MonsterName;
                                     }
                                     ViewUtil.ShowMonsterName(model.transform, mName, heroinfo.ModelHeigh, monster.MonsterID, true, 1, monster.monsterGradeType, monster.LV, monster.type);
                                     if (monster.followId == UserData.Instance.UserUniqueID)
                                     {
                                                npc.ShowFollowIcon();
                                     }
                          }

                          model.name = string.Format("怪:{0}", monster.MonsterID); 
                          if (heroinfo.CityModelPath.Contains("NPC"))
                          {
                                     model.tag = "CityNpc";
                          }
                });
      

               }

    /// <summary>
    /// Both kinds reset stoppingDistance to 1 before moving, replacing any larger value set by
    /// MonsterAttackRquest for an attack chase.
    /// </summary>
    private void NotifyMonsterMove(NotifyMonsterMoveMsg msg)
    {
                          
                          if (monsterDic.ContainsKey(msg.MonsterID))
                          {
                          Monster m = monsterDic[msg.MonsterID];
                          if (m != null)
                          {
                                     m.navAgent.stoppingDistance = 1f;
                                     m.SetTarget(msg.TargetPos);
                          }

                }
                 else if (monsterFollowDic.ContainsKey(msg.MonsterID))
                 {
                    Monster m=monsterFollowDic[msg.MonsterID];
                          if (m != null)
                          {
                                     m.navAgent.stoppingDistance = 1f;
                                     m.SetTarget(msg.TargetPos);
                          }
                }
                 else if (UserData.Instance.myPlayer != null)
                 {
                                      // Unknown monster IDs are reported with cwb, but only once
                                      // the local player exists.
                                      NetManager.Instance.SendBusinessContent("cwb " + msg.MonsterID);
                 }
                 
               }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    private void NotifyMonsterDied(string npcid)
    {
        
                          // The entry is removed before the die action, so lookups stop finding
                          // the monster at once while its model stays to play PlayDieAction,
                          // followed by Stop.
                          if (monsterDic.ContainsKey(npcid))
                          {
                        Monster m = monsterDic[npcid];
               
                              monsterDic.Remove(npcid);
                              if (m != null)
                              {
                                         m.PlayDieAction();
                                         m.Stop();
                              }
                               Close123listRemove(m);
                }
                 else if (monsterFollowDic.ContainsKey(npcid))
                 {
                           //if跟随队友死亡不用隐藏箭头
                           if (monsterFollowDic[npcid] != null && monsterFollowDic[npcid].followId == UserData.Instance.UserUniqueID)
                           {
                                      // Only the local user's own pet hides the follow icon when
                                      // it dies.
                                      EventCenter.HandleGameEvent(GameEventType.GAME_HIDDEN_FOLLOW_ICON_EVENT, null);
                           }
                           Monster m = monsterFollowDic[npcid];
                    monsterFollowDic.Remove(npcid);
                    if (m != null)
                    {
                    m.PlayDieAction();
               
                              m.Stop();
                    }
                }
    }

    /// <summary>
    /// 生物死亡
    /// </summary>
    void NotifyPlayerDied(string npcid)
    {
        // Dead network players stay in netPlayerDic with isDie set; only the die action plays.
        if (netPlayerDic.ContainsKey(npcid) && netPlayerDic[npcid] != null)
        {
            NetPlayer dieNet = netPlayerDic[npcid];
            dieNet.isDie = true;
            dieNet.PlayDieAction();
        }
        //自己死亡
        if (UserData.Instance.myPlayer != null && npcid == UserData.Instance.UserUniqueID)
        {
            UserData.Instance.myPlayer.PlayDieAction();
        }
     
    }

    /// <summary>
    /// Seconds since the last removal sweep; reset once it passes checkRemoveTimer.
    /// </summary>
    float removeTimer;
    /// <summary>
    /// Seconds since the last proximity check; reset once it passes checkDis.
    /// </summary>
    float disTimer;
    /// <summary>
    /// Throttle for repeat reports in JudegDis. It counts every frame and is reset only when a
    /// repeat mk is sent, so repeats for all monsters together go out at most once per
    /// checkDisTwice.
    /// </summary>
    float disTwiceTimer;
    /// <summary>
    /// Intervals in seconds: 10 for the removal sweep, 3 for the repeat-report throttle and 0.5 for
    /// the proximity check.
    /// </summary>
    float checkRemoveTimer = 10;
    float checkDisTwice = 3;
    float checkDis = 0.5f;
    /// <summary>
    /// 常规监测
    /// </summary>
    void Update()
    {
        // Timers accumulate frame time and are tested with >, so a check fires on the first frame
        // after its interval passes. Players are swept before pets, so pets of players dropped in
        // this round are found ownerless and removed in the same sweep.
        removeTimer += Time.deltaTime;
        disTimer += Time.deltaTime;
     
        disTwiceTimer += Time.deltaTime;

        if (removeTimer > checkRemoveTimer)
        {
            CheckRemoveNetPlayer();
            CheckRemoveMonsterFollow();
            removeTimer = 0;
        }
        if(disTimer> checkDis)
        {
            JudegDis();
            disTimer = 0;
        }
    }

    /// <summary>
    /// Reports monsters the local player comes near. For Beast, BIRD and JHH monsters, it compares
    /// the distance minus half the model's width against a radius from TriggerAlert. It sends mk
    /// once on entry, repeats it on the shared throttle while the player stays inside, and forgets
    /// the key on leaving, so the next entry reports at once.
    /// </summary>
    private void JudegDis()
    {
        if (monsterDic.Count == 0)
            return;
        if(UserData.Instance.myPlayer!=null)
        { 
            foreach (var item in monsterDic)
            {
                if(item.Value!=null)
                {
                    if (!string.IsNullOrEmpty(item.Key))
                    {
                        if (item.Value.monsterInfo.type == MonsterType.Beast || item.Value.monsterInfo.type == MonsterType.BIRD || item.Value.monsterInfo.type == MonsterType.JHH)
                        {
                            // LV is a string and must parse as an integer; the gap is the
                            // monster's level minus the player's level.
                            int levelDis = Int32.Parse(item.Value.monsterInfo.LV) - UserData.Instance.Level;
                            float dis = Vector3.Distance(UserData.Instance.myPlayer.transform.position, item.Value.gameObject.transform.position);
                            // bounds.extents.x is half the world-space width along x of the first
                            // SkinnedMeshRenderer in the hierarchy, and the model must have one.
                            float width = item.Value.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().bounds.extents.x;
                            float disMax = TriggerAlert(levelDis);
                            // LV 12 against player level 10 gives a gap of 2 and a radius of 5.8.
                            // At 6.5 units with an extent of 1, the edge is 5.5 away, inside the
                            // radius.
                            if((dis-width)<disMax)
                            {
                                if (!disKeyList.Contains(item.Key))
                                {
                                    NetManager.Instance.SendBusinessContent("mk " + item.Key);
                                    disKeyList.Add(item.Key);
                                }
                                else
                                {
                                    if(disTwiceTimer >checkDisTwice)
                                    {
                                        NetManager.Instance.SendBusinessContent("mk " + item.Key);
                                        disTwiceTimer = 0;
                                    }
                                }
                            }
                            else
                            {
                                if (disKeyList.Contains(item.Key))
                                {
                                    disKeyList.Remove(item.Key);
                                }
                            }
                        }
                    }
                }
               
            }
        
        }
    }

    /// <summary>
    /// Maps a level gap to an alert radius: the gap is clamped to -5..5, and each step adds 0.4 to
    /// a base of 5, giving 3 to 7. A gap of 8 clamps to 5 and yields 7; a gap of -3 yields 3.8.
    /// </summary>
    private float TriggerAlert(float rank)
    {
        float dis = 5;
        if (rank > 5)
        {
            rank = 5;
        }
        else if(rank<-5)
        {
            rank = -5;
        }

        dis += rank * 0.4f;

        return dis;
    }

    /// <summary>
    /// 隔一段时间检测主角身边怪物跟随怪队友移除队伍后自动移除
    /// </summary>
    void CheckRemoveMonsterFollow()
    {
        // Pets whose owner is neither the local user nor a key of netPlayerDic are collected first
        // and removed afterwards, because a dictionary cannot change while it is enumerated.
        // Removed pets go back through EnqueueModel.
        foreach (var item in monsterFollowDic)
        {
            if (item.Value != null && !netPlayerDic.ContainsKey(item.Value.followId) && item.Value.followId != UserData.Instance.UserUniqueID)
            {
                midKeyList.Add(item.Key);
            }
        }
        for (int i = 0; i < midKeyList.Count; i++)
        {
            monsterFollowDic[midKeyList[i]].EnqueueModel();
            monsterFollowDic.Remove(midKeyList[i]);
        }
        midKeyList.Clear();
    }

    /// <summary>
    /// 隔一段时间检测主角身边离开视野的玩家队友移除队伍后自动移除
    /// </summary>
    void CheckRemoveNetPlayer()
    {
        // Loaded players more than 20 units away are pooled with EnqueueModel and removed, with
        // idKeyList as a scratch buffer for the same enumeration reason. Placeholders are skipped,
        // so players still loading survive the sweep.
        if (UserData.Instance.myPlayer == null)
            return;
        if (netPlayerDic.Count == 0)
            return;
        foreach (var item in netPlayerDic)
        {
            if (item.Key == null || item.Value == null)
                continue;

            float dis = Vector3.Distance(UserData.Instance.myPlayer.transform.position, item.Value.gameObject.transform.position);
            if (dis > 20)
            {
                idKeyList.Add(item.Key);
            }
        }

        for(int i = 0; i < idKeyList.Count; i++)
        {
            netPlayerDic[idKeyList[i]].EnqueueModel();
            netPlayerDic.Remove(idKeyList[i]);
        }
        idKeyList.Clear();
    }

    /// <summary>
    /// IDs of friends already announced as online. CreateNetPlayer adds to it and nothing here
    /// removes entries, so each friend is announced at most once while this controller lives.
    /// </summary>
    List<string> hasonlinefriends = new List<string>();
    /// <summary>
    /// Scratch buffers for CheckRemoveNetPlayer and CheckRemoveMonsterFollow; each is cleared at
    /// the end of its sweep.
    /// </summary>
    List<string> idKeyList = new List<string>();
    List<string> midKeyList = new List<string>();
    /// <summary>
    /// Monster keys currently inside their alert radius, which lets JudegDis tell a first entry
    /// from a repeat.
    /// </summary>
    List<string> disKeyList = new List<string>();
}
