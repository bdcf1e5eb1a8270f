/*
 * Declares only delegate signatures nested in the partial Game class. Nothing here raises or
 * stores them, so any method with a matching signature can be bound to one. The parameterless ones
 * are bare notifications. The rest pass along message objects from net_pb or plain ids and values.
 */
using net_pb;

using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

    public partial class Game : Singleton<Game>{
        public delegate void OnS2CchargeUpdateAfter();
        public delegate void OnSortTable(int groupId, long argId);
        /// <summary>
        /// Takes a float and a text label; this signature enforces no range on the value.
        /// </summary>
        public delegate void OnSetProgress(float value, string text);
        public delegate void OnSetTitleSuccess(int titleId);
        public delegate void OnServerTimeUpdate();
        public delegate void OnS2CchargeUpdate(PBArg3List arg);

        public delegate void OnS2CchaterInfo(S2CChaterInfo info);
        public delegate void OnStrongholdCheckName();
        public delegate void S2CWoundDelegate();
        public delegate void OnS2CWorldLandResInfoDel(PBRss info);
        public delegate void OnS2CWorldLandResDataDel(S2CRsses reses);
        public delegate void OnS2CWorldMarchDataDel(S2CRsses reses);
        public delegate void OnWorldCityPointChange();
        public delegate void OnWorldMianRadioBtnState(int StackCount);
        public delegate void OnUpdateGroupListInfo(S2CMaillInfo info);

        public delegate  void OnUpdateWatchTowerInfoListDel(S2CWatchInfo watch);
        public delegate void  OnWatchTowerInfoRmDel(S2CWatchInfo watch);
        public delegate void ResourceUpdate(int type);

        /// <summary>
        /// Paired with the next delegate: this one receives the whole list of key-value entries,
        /// the other receives a single entry.
        /// </summary>
        public delegate void setRewardCNDALL(List<PBIntKeyValue> value);
        public delegate void setRewardCNDSingle(PBIntKeyValue value);

        public delegate void OnWantedPirateUpdate();
        public delegate void OnUpdateActivity();
        public delegate void OnUpdatePayActivity(int payId);

        public delegate void OnWathTowerInfoTrigger();

        public delegate void OnUpdateQueuetime();


        /// <summary>
        /// Shares its signature with the next delegate, but the two are distinct types, so an
        /// instance of one cannot be assigned to the other without wrapping.
        /// </summary>
        public delegate void OnWishRespDelagate( S2CNewWishInfo info );
        public delegate void OnWishBoxRespDelagate( S2CNewWishInfo info );

        public delegate void PayRewardRespDel( S2CGotChargeReward mess );
        public delegate void PayChestByLevelRespDel( net_pb.S2CGotPayChestList mess );

        public delegate void OnShipFactoryDel();
    }
