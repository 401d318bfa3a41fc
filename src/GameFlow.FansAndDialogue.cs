/*
 * Spawns a row of fan models ("wota"), gives each wota ID a type, moves the front one, drives the
 * player's animations, and builds and shows the two dialogue windows plus a staff announcement.
 * PrepareWotaData must run before SetWotaFavoriteTable, which fills nWotaType and the normal,
 * persistent and bad ID tables and then calls SetupConvData. SetupConvData needs PrepareConv to
 * have parsed the DialogueData rows into group codes first. CreateNewWota draws an ID through
 * SetNewWotaID and places the model by layout position. DispConv picks lines through the offset
 * tables built by SetupConvData, and UpdateConvWin reveals text and runs the window timers by
 * Time.deltaTime on each call.
 */
using UnityEngine;

public partial class GameFlow : MonoBehaviour
{
public void PrepareWotaData()
{
	int i;
	
	// nMaxWotaNum is the number of on-stage slots; the ID arrays below use nMaxWotaID, the number
	// of distinct kinds, which must be at least 13 for the prefab loads.
	nMaxWotaNum = 10;
	nWotaID		   = new int[nMaxWotaNum];
	WotaObject	   = new GameObject[nMaxWotaNum];
	nWotaStatus    = new int[nMaxWotaNum];
	fWotaStatusCounter = new float[nMaxWotaNum];
	
	for (i=0; i<nMaxWotaNum; i++) {
		WotaObject[i] = null;
		// Slots start empty, so the first CreateNewWota on a slot has nothing to destroy.
		nWotaStatus[i] = GameDefs.wota_status_null;
	}
	
	nWotaType    		 = new int[nMaxWotaID];
	nWotaNormalTable = new int[nMaxWotaID];
	nWotaPersistentTable = new int[nMaxWotaID];
	nWotaBadTable        = new int[nMaxWotaID];
	PrefabWota = new GameObject[nMaxWotaID];
	
	// The array index is the wota ID used by nWotaType, the tables and isMatchWotaGroup; ID 9 is
	// made the fever wota in SetWotaFavoriteTable.
	PrefabWota[0]  = (GameObject)Resources.Load("Prefabs/otaku01");
	PrefabWota[1]  = (GameObject)Resources.Load("Prefabs/otaku02");
	PrefabWota[2]  = (GameObject)Resources.Load("Prefabs/otaku03");
	PrefabWota[3]  = (GameObject)Resources.Load("Prefabs/otaku04");
	PrefabWota[4]  = (GameObject)Resources.Load("Prefabs/otaku05");
	PrefabWota[5]  = (GameObject)Resources.Load("Prefabs/otaku06");
	PrefabWota[6]  = (GameObject)Resources.Load("Prefabs/otaku07");
	PrefabWota[7]  = (GameObject)Resources.Load("Prefabs/otaku08");
	PrefabWota[8]  = (GameObject)Resources.Load("Prefabs/otaku09");
	PrefabWota[9]  = (GameObject)Resources.Load("Prefabs/akimoto01");
	PrefabWota[10] = (GameObject)Resources.Load("Prefabs/otaku11");
	PrefabWota[11] = (GameObject)Resources.Load("Prefabs/otaku12");
	PrefabWota[12] = (GameObject)Resources.Load("Prefabs/otaku13");
}

public void SetNewWotaID(int id)
{
	int r;
	
	// Range(0,100) yields 0..99. With nAppearRatePersistent 10 and nAppearRateBad 30, rolls 0..10
	// give persistent, 11..30 bad and 31..99 normal; forcing r to 100 skips both special branches
	// unless a rate is 100 or more.
	r = UnityEngine.Random.Range(0,100);
	
	if (bGameModeTutorial) { // tutorial
		// The tutorial replays a fixed ID sequence and does not update nPrevWotaType.
		nWotaID[id] = nTutorialWotaTable[nTutorialWotaTableOffs++];
	
	} else { // normal game
		
		if (nGameType == GameDefs.gametype_normal) {
			// When the counter equals 0 the fever wota is picked once, and the decrement to -1
			// then forces normal picks on every later call.
			if (nFeverInterval == 0) {
				nWotaID[id] = nFeverWotaID;
				nFeverInterval--;
				return;
			}
		
			if (nFeverMode != GameDefs.fevermode_none) r = 100;
			if (nFeverInterval < 0)r = 100;	
		}	
		
		// Forcing a normal pick here means a persistent wota is never followed directly by another
		// persistent or a bad one.
		if (nPrevWotaType == GameDefs.wota_persistent) r = 100;
		
		// Only entry 0 of the persistent table is used; with no persistent type in the current
		// setup the pick falls back to a normal ID.
		if (r <=  nAppearRatePersistent) {
			// 固定オタクが出るかどうかは、タイプ数で見て出す
			if (nWotaPersistentTypeNum > 0) nWotaID[id] = nWotaPersistentTable[0];
			else nWotaID[id] = nWotaNormalTable[UnityEngine.Random.Range(0,nWotaNormalTypeNum)];

		} else if (r <= nAppearRateBad) {
			nWotaID[id] = nWotaBadTable[UnityEngine.Random.Range(0,nWotaBadTypeNum)];
		} else {
			nWotaID[id] = nWotaNormalTable[UnityEngine.Random.Range(0,nWotaNormalTypeNum)];
		}
		
		// Stored for the check above on the next call.
		nPrevWotaType = nWotaType[nWotaID[id]];
	}
}

/// <summary>
/// Positions 0 and 1 have their own bases; from 2 on they step linearly, so posid 4 gives base_2
/// plus 2 times each rate.
/// </summary>
public Vector3 GetWotaPos(int posid)
{
	Vector3 v;
	
	if (posid==0) {
		v = new Vector3(fWotaPosBaseX_0, fWotaPosBaseY_0, fWotaPosBaseZ_0);
	} else if (posid==1) {
		v = new Vector3(fWotaPosBaseX_1, fWotaPosBaseY_1, fWotaPosBaseZ_1);
	} else {
		v = new Vector3(fWotaPosBaseX_2+fWotaPosRateX*(posid-2), fWotaPosBaseY_2+fWotaPosRateY*(posid-2), fWotaPosBaseZ_2+fWotaPosRateZ*(posid-2));
	}
	return v;
}

/// <summary>
/// Only the Y rotation changes with the layout position; X and Z are shared.
/// </summary>
public Vector3 GetWotaAng(int posid)
{
	Vector3 v;
	
	if (posid==0) {
		v = new Vector3(fWotaAngBaseX, fWotaAngBaseY_0, fWotaAngBaseZ);
	} else if (posid==1) {
		v = new Vector3(fWotaAngBaseX, fWotaAngBaseY_1, fWotaAngBaseZ);
	} else {
		v = new Vector3(fWotaAngBaseX, fWotaAngBaseY_2+fWotaAngRateY*(posid-2), fWotaAngBaseZ);
	}
	return v;
}

/// <summary>
/// offs is the pool slot and posid the layout position; the two are independent. The ID must be
/// chosen before Instantiate because it selects the prefab.
/// </summary>
public void CreateNewWota(int offs, int posid)
{
	if (nWotaStatus[offs] != GameDefs.wota_status_null) DestroyWota(offs);
	SetNewWotaID(offs);
	WotaObject[offs] = (GameObject)Instantiate(PrefabWota[nWotaID[offs]]);
	// Parenting comes first so the position, angle and scale below are relative to ModelObjects.
	WotaObject[offs].transform.parent = ModelObjects.transform;
	WotaObject[offs].transform.localPosition = GetWotaPos(posid);
	WotaObject[offs].transform.localEulerAngles = GetWotaAng(posid);

	WotaObject[offs].transform.localScale = new Vector3(fWotaBaseScale, fWotaBaseScale, fWotaBaseScale);
	WotaObject[offs].animation.Play("Base");
	
	nWotaStatus[offs] = GameDefs.wota_status_normal;
}

public void DestroyWota(int offs)
{
	// The null check lets this be called on an empty slot, where it only resets the status.
	if (WotaObject[offs] != null) {
		Destroy(WotaObject[offs]);
		WotaObject[offs] = null;
	}
	nWotaStatus[offs] = GameDefs.wota_status_null;
}

public void DestroyWotaAll()
{
	int i;
	
	for (i=0; i<nMaxWotaNum; i++) DestroyWota(i);
	// Also puts the swinging front model back to slot 0.
	nCurrentTopWotaID = 0;
}

public void SetWotaFavoriteTable()
{
	int i,k,r;
	int favOffs0 = 0;
	int favOffs1 = 0;
	
	// Every ID starts normal and ID 9 becomes fever; the later steps only convert IDs that are
	// still normal.
	for (i=0; i<nMaxWotaID; i++) nWotaType[i] = GameDefs.wota_normal;
	
	nFeverWotaID = 9;
	nWotaType[nFeverWotaID] = GameDefs.wota_fever;
	
	// In the tutorial each ID gets a fixed type, ID 9 stays fever, and the ID tables are not
	// filled here.
	if (bGameModeTutorial) { // tutorial
		
		nWotaType[ 0] = GameDefs.wota_normal;
		nWotaType[ 1] = GameDefs.wota_normal;
		nWotaType[ 2] = GameDefs.wota_bad;
		nWotaType[ 3] = GameDefs.wota_normal;
		nWotaType[ 4] = GameDefs.wota_bad;
		nWotaType[ 5] = GameDefs.wota_normal;
		nWotaType[ 6] = GameDefs.wota_normal;
		nWotaType[ 7] = GameDefs.wota_normal;
		nWotaType[ 8] = GameDefs.wota_persistent;
		nWotaType[10] = GameDefs.wota_normal;
		nWotaType[11] = GameDefs.wota_normal;
		nWotaType[12] = GameDefs.wota_normal;
		

		SetupConvData();
		
	} else { // normal game
	
		// Each member type sets the table sizes and up to two favorite IDs, with -1 meaning none.
		switch (nMemberType) {
			// Case 0 fills the tables directly with ID 0 normal and ID 2 bad and skips the random
			// assignment below.
			case 0:
				nWotaNormalTypeNum = 1;
				nWotaPersistentTypeNum = 0;
				nWotaBadTypeNum = 1;
				nWotaNormalTable[0] = 0; // Norm
				nWotaBadTable[0] = 2; // Bad
				nWotaType[0] = GameDefs.wota_normal;		// 0
				nWotaType[2] = GameDefs.wota_bad;	// 2
				
				break;
			case 1:
				// The normal count leaves out the fever and bad IDs but not the favorites, because
				// the normal table is built before favorites are marked. Case 1: fever plus one
				// bad leaves nMaxWotaID minus 2.
				nWotaNormalTypeNum = nMaxWotaID - 2;
				nWotaPersistentTypeNum = 0;
				nWotaBadTypeNum = 1;
				favOffs0 = 6;
				favOffs1 = 12;
				break;
				
			case 2:
				nWotaNormalTypeNum = nMaxWotaID - 4;
				nWotaPersistentTypeNum = 1;
				nWotaBadTypeNum = 2;
				favOffs0 = 3;
				favOffs1 = -1;
				break;

			case 3:
			
				nWotaNormalTypeNum = nMaxWotaID - 4;
				nWotaPersistentTypeNum = 1;
				nWotaBadTypeNum = 2;
				favOffs0 = 3;
				favOffs1 = -1;
				break;
			case 4:
			
				nWotaNormalTypeNum = nMaxWotaID - 5;
				nWotaPersistentTypeNum = 1;
				nWotaBadTypeNum = 3;
				favOffs0 = 10;
				favOffs1 = -1;
				break;
		}
	
		// For member type 0 the remaining IDs stay normal and only the two tables set above are
		// used.
		if (nMemberType == 0) SetupConvData();
		else {
	
			// 固定オタクの客をセット
			if (nWotaPersistentTypeNum > 0) {
				k=0;
				// Rejection sampling: it redraws until it hits an ID still normal and not a
				// favorite, so no ID gets two types and ID 9 is skipped. It ends only if enough
				// such IDs exist.
				while (true) {
					r = UnityEngine.Random.Range(0,nMaxWotaID);
					if (nWotaType[r] == GameDefs.wota_normal&& r != favOffs0 && r != favOffs1) {
						nWotaType[r] = GameDefs.wota_persistent;
						nWotaPersistentTable[k++] = r;
						if (k == nWotaPersistentTypeNum) break;
					}
				}
			}
			// ふる客をセット
			k=0;
			// Same sampling for the bad IDs, run after the persistent ones so they cannot take the
			// same ID.
			while (true) {
				r = UnityEngine.Random.Range(0,nMaxWotaID);
					
				if (nWotaType[r] == GameDefs.wota_normal&& r != favOffs0 && r != favOffs1) {
					nWotaType[r] = GameDefs.wota_bad;
					nWotaBadTable[k++] = r;
					if (k == nWotaBadTypeNum) break;
				}
			}
			k=0;
			// Collects the IDs still normal in ascending order, favorites included, since they are
			// only marked below.
			for (i=0; i<nMaxWotaID; i++) {
				if (nWotaType[i] == GameDefs.wota_normal) {
					nWotaNormalTable[k] = i;
					k++;
				}
			}
			
			// お気に入りの設定
			nWotaType[favOffs0] = GameDefs.wota_favorite;
			// Favorites are marked last, so they are also in the normal table and can be drawn as
			// normal picks.
			if (favOffs1 != -1) nWotaType[favOffs1] = GameDefs.wota_favorite;
			
			SetupConvData();
		} //メンバー
	} // チュートリアル
}

/// <summary>
/// Swing type 0 means at rest; X goes back to the slot-0 base, so the front model is assumed to sit
/// at layout position 0.
/// </summary>
public void ResetCurrentWotaSwing()
{
	nCurrentWotaSwingType = 0;
	
	Vector3 localPos = WotaObject[nCurrentTopWotaID].transform.localPosition;
	localPos.x = fWotaPosBaseX_0;
	WotaObject[nCurrentTopWotaID].transform.localPosition = localPos;
}

public void SwingCurrentWota(int type)
{
	nCurrentWotaSwingType = type;
	fCurrentWotaSwingCounter = 0;
	
	// The sign of the scale sets the direction: type 1 moves toward +X, any other type toward -X.
	if (type == 1) fCurrentWotaSwingScale = 4.0f;
	else           fCurrentWotaSwingScale = -4.0f;
	
}

/// <summary>
/// Makes a 0.1 s triangle: out for 0.05 s, back for 0.05 s, then reset. With scale 4, at 0.03 s and
/// at 0.07 s the offset is 0.12, peaking at 0.2. It does not check nCurrentWotaSwingType.
/// </summary>
public void UpdateWotaSwing()
{
	fCurrentWotaSwingCounter += Time.deltaTime;
	if (fCurrentWotaSwingCounter > 0.1f) {
		ResetCurrentWotaSwing();
	} else if (fCurrentWotaSwingCounter > 0.05f) {
		Vector3 localPos = WotaObject[nCurrentTopWotaID].transform.localPosition;
		localPos.x = fWotaPosBaseX_0 + (0.1f - fCurrentWotaSwingCounter)*fCurrentWotaSwingScale;
		WotaObject[nCurrentTopWotaID].transform.localPosition = localPos;
	} else {
		Vector3 localPos = WotaObject[nCurrentTopWotaID].transform.localPosition;
		localPos.x = fWotaPosBaseX_0 + fCurrentWotaSwingCounter*fCurrentWotaSwingScale;
		WotaObject[nCurrentTopWotaID].transform.localPosition = localPos;
	}
}

public void InitPlayer()
{
	PlayerObject.SetActive(true);
	PlayerObject.animation.Play("Base");
	nPlayerStatus = 0;
	// These clip speeds persist on the Animation component, so later plays of kick and hagashi use
	// them.
	PlayerObject.animation["kick"].speed = 0.20f;
	PlayerObject.animation["hagashi"].speed = 0.4f;
}

public void ResetPlayerPose()
{
	
}

public void PlayerHagashi()
{
	PlayerObject.animation.Play("hagashi");
	// nPlayerStatus is 0 after hagashi and 1 after kick.
	nPlayerStatus = 0;
}

public void PlayerKick()
{
	PlayerObject.animation.Play("kick");
	nPlayerStatus = 1;
}

public void StartRemoveEffect()
{
	StartEffect(GameDefs.effect_attack, posRemoveEffect);
	PlayerKick();
}

/// <summary>
/// Turns a text code from the dialogue tables into a member group constant; an unknown code is
/// logged and treated as all members.
/// </summary>
public int GetMemberGroup(string str)
{
	int ret = GameDefs.membergroup_all;
	
	if      (str == "ALL")   ret = GameDefs.membergroup_all;
	else if (str == "OSHIMA") ret = GameDefs.membergroup_oshima;
	else if (str == "SASHI") ret = GameDefs.membergroup_sashi;
	else if (str == "MINE")  ret = GameDefs.membergroup_mine;
	else if (str == "MAEDA") ret = GameDefs.membergroup_maeda;
	else if (str == "SHIMA") ret = GameDefs.membergroup_shima;
	else if (str == "GOD3")  ret = GameDefs.membergroup_god3;
	else if (str == "E-SASHI")  ret = GameDefs.membergroup_e_sashi;
	else Debug.Log("Error GetMemberGroup : " + str);
	return ret;
}

/// <summary>
/// Same mapping for wota groups; an unknown code is logged and treated as all wota.
/// </summary>
public int GetWotaGroup(string str)
{
	int ret = GameDefs.wotagroup_all;
	
	if      (str == "F")    ret = GameDefs.wotagroup_favorite;
	else if (str == "ALL")  ret = GameDefs.wotagroup_all;
	else if (str == "MW")   ret = GameDefs.wotagroup_mw;
	else if (str == "M")    ret = GameDefs.wotagroup_m;
	else if (str == "W")    ret = GameDefs.wotagroup_w;
	else if (str == "MEGANE") ret = GameDefs.wotagroup_megane;
	else if (str == "BANDANA") ret = GameDefs.wotagroup_bandana;
	else if (str == "BROTHER") ret = GameDefs.wotagroup_brother;
	else if (str == "A")     ret = GameDefs.wotagroup_a;
	else Debug.Log("Error GetWotaGroup : " + str);
	return ret;
}


/// <summary>
/// Each DialogueData table is a flat string array read three strings per row and ended by "E". Row
/// j starts at index 3j, so i = 6 gives row 2.
/// </summary>
public void PrepareConv()
{
	int i;
	int entry;
	string str;
	
	// The 2D offset tables hold up to 32 lines per wota ID, filled by SetupConvData.
	nMaxMemberConvNum = 32;
	nMemberConvNum = new int[nMaxWotaID];
	nMemberConvOffs = new int[nMaxWotaID, nMaxMemberConvNum];
	
	nMaxWotaConvNum = 32;
	nWotaConvNum = new int[nMaxWotaID];
	nWotaConvOffs = new int[nMaxWotaID, nMaxWotaConvNum];
	
	nMaxPersistentConvNum = 32;
	nPersistentConvOffs = new int[nMaxPersistentConvNum];
	
	nMaxConvRawDataNum = 96;
	
	nMemberGroup_memberData = new int[nMaxConvRawDataNum];
	nWotaGroup_memberData   = new int[nMaxConvRawDataNum];
	nMemberGroup_wotaData   = new int[nMaxConvRawDataNum];
	nWotaGroup_wotaData     = new int[nMaxConvRawDataNum];
	nWotaGroup_persistent   = new int[nMaxConvRawDataNum];
	nMemberGroup_bad   = new int[nMaxConvRawDataNum];
	nWotaGroup_bad   = new int[nMaxConvRawDataNum];
	
	i=0;
	while (true) {
		str = DialogueData.ConvStr_member[i];
		if (str == "E") break;
		entry = i/3;
		if (entry >= nMaxConvRawDataNum) Debug.Log ("OF:PrepareConv:nMaxConvRawDataNum:member");
		// Member and normal rows hold member group, wota group and text, so the text sits at 3j+2.
		nMemberGroup_memberData[entry] = GetMemberGroup(str);
		str = DialogueData.ConvStr_member[i+1];
		nWotaGroup_memberData[entry] = GetWotaGroup(str);
		i+=3;
	}
	// The "E" index divided by 3 is the row count.
	nMemberConvData_Raw = i/3;
	
	i=0;
	while (true) {
		str = DialogueData.ConvStr_normal[i];
		if (str == "E") break;
		entry = i/3;
		if (entry >= nMaxConvRawDataNum) Debug.Log ("OF:PrepareConv:nMaxConvRawDataNum:wota");
		nMemberGroup_wotaData[entry] = GetMemberGroup(str);
		str = DialogueData.ConvStr_normal[i+1];
		nWotaGroup_wotaData[entry] = GetWotaGroup(str);
		i+=3;
	}
	nWotaConvData_raw = i/3;

	i=0;
	while (true) {
		str = DialogueData.ConvStr_persistent[i];
		if (str == "E") break;
		entry = i/3;
		if (entry >= nMaxConvRawDataNum) Debug.Log ("OF:PrepareConv:nMaxConvRawDataNum:per");
		// Persistent rows hold only a wota group, followed by two texts at 3j+1 and 3j+2, which
		// DispConv reads as a pair.
		nWotaGroup_persistent[entry] = GetWotaGroup(str);
		i+=3;
	}
	nPersistentConvData_raw = i/3;

	i=0;
	while (true) {
		str = DialogueData.ConvStr_bad[i];
		if (str == "E") break;
		entry = i/3;
		if (entry >= nMaxConvRawDataNum) Debug.Log ("OF:PrepareConv:nMaxConvRawDataNum:anti");
		nMemberGroup_bad[entry] = GetMemberGroup(str);
		str = DialogueData.ConvStr_bad[i+1];
		nWotaGroup_bad[entry] = GetWotaGroup(str);
		i+=3;
	}
	nBadConvData_raw = i/3;
}

public void InitConv()
{
	bDispConvM = false;
	bDispConvW = false;
	bDispConvS = false;
	bReserveDispConvM = false;
	ConvWinM.SetActive(false);
	ConvWinW.SetActive(false);
	AnnounceSprite.SetActive(false);
}

/// <summary>
/// The e_sashi group matches every member ID except 1, and god3 matches IDs 0 to 2. Any other
/// member ID matches only the all group.
/// </summary>
public bool isMatchMemberGroup(int member_id, int group)
{
	bool ret = false;
	
	if (group == GameDefs.membergroup_all) ret = true;
	else if (group == GameDefs.membergroup_e_sashi) ret = (member_id != 1);
	else {
		ret = false;
		switch (member_id) {
			case 0:
				if (group == GameDefs.membergroup_oshima || group == GameDefs.membergroup_god3) ret = true;
				break;
			case 1:
				if (group == GameDefs.membergroup_sashi  || group == GameDefs.membergroup_god3) ret = true;
				break;
			case 2:
				if (group == GameDefs.membergroup_mine   || group == GameDefs.membergroup_god3) ret = true;
				break;
			case 3:
				if (group == GameDefs.membergroup_maeda) ret = true;
				break;
			case 4:
				if (group == GameDefs.membergroup_shima) ret = true;
				break;
		}
	}
	return ret;
}

/// <summary>
/// The favorite group reads nWotaType, so it only works after types are set. All excludes ID 10 and
/// brother matches only ID 10, which matches nothing else.
/// </summary>
public bool isMatchWotaGroup(int wota_id, int group)
{
	bool ret = false;
	
	if (group == GameDefs.wotagroup_favorite) 
		ret = (nWotaType[wota_id] == GameDefs.wota_favorite);
	else if (group == GameDefs.wotagroup_all) 
		ret = (wota_id!=10);
	else if (group == GameDefs.wotagroup_brother) 
		ret = (wota_id==10);
	else {
		ret = false;
		
		switch (wota_id) {
			case  0: // 0
			case  1:
				if (group == GameDefs.wotagroup_mw || group == GameDefs.wotagroup_m||group ==GameDefs.wotagroup_bandana)
				 ret = true;
				break;
			case  2: // 2
				if (group == GameDefs.wotagroup_mw || group == GameDefs.wotagroup_m||group ==GameDefs.wotagroup_megane)
				 ret = true;
				break;
			case  3:
			case  7: // 7
			case  8: // 8
			case  9: // 9
			case 11: // 11
				if (group == GameDefs.wotagroup_mw || group == GameDefs.wotagroup_m) 
				 ret = true;
				 break;
			case 10:
				ret = false;
				break;
			case  4: // 4
			case  6: // 6
			case 12: // 12
				if (group == GameDefs.wotagroup_mw || group == GameDefs.wotagroup_w) 
				 ret = true;
				 break;
			// ID 5 matches only group A, plus the all and favorite checks above.
			case  5: // 5
				if      (group == GameDefs.wotagroup_a) ret = true;
				break;
		}
	}
	return ret;
}

/// <summary>
/// For every favorite, normal or persistent ID, it stores the text offset (3j+2) of each row whose
/// member group fits nMemberType and whose wota group fits the ID. Fever IDs get no entries.
/// </summary>
public void SetupConvData()
{
	int i,j;
	int nCount;
	
	i=0;
	while (true) {
		if (i>=nMaxWotaID) break;
		
		int nType = nWotaType[i];
		if (nType==GameDefs.wota_favorite
			||nType==GameDefs.wota_normal
			||nType==GameDefs.wota_persistent) {
			nCount = 0;
			
			// Favorites take member lines only from rows tagged with the favorite group, not from
			// the other group rows.
			if (nWotaType[i] == GameDefs.wota_favorite)
			{
				j=0;
				while (true) {
					if (j>=nMemberConvData_Raw) break;
					if (isMatchMemberGroup(nMemberType, nMemberGroup_memberData[j]) && nWotaGroup_memberData[j]==GameDefs.wotagroup_favorite) {
						nMemberConvOffs[i, nCount++] = j*3+2;
						if (nCount >= nMaxMemberConvNum) Debug.Log ("OF:nMaxMemberConvNum:"+i);
					}
					j++;
				}
			} else {
				j=0;
				while (true) {
					if (j>=nMemberConvData_Raw) break;
					if (isMatchMemberGroup(nMemberType, nMemberGroup_memberData[j]) && isMatchWotaGroup(i, nWotaGroup_memberData[j])) {
						nMemberConvOffs[i, nCount++] = j*3+2;
						if (nCount >= nMaxMemberConvNum) Debug.Log ("OF:nMaxMemberConvNum:"+i);
					}
					j++;
				}
			}
			nMemberConvNum[i] = nCount;
			
			nCount = 0;
			j=0;
			while (true) {
				if (j>=nWotaConvData_raw) break;
				if (isMatchMemberGroup(nMemberType, nMemberGroup_wotaData[j]) && isMatchWotaGroup(i,  nWotaGroup_wotaData[j])) {
					nWotaConvOffs[i, nCount++] = j*3+2;
					if (nCount >= nMaxWotaConvNum) Debug.Log ("OF:nMaxWotaConvNum:"+i);
				}
				j++;
			}
			nWotaConvNum[i] = nCount;
			
			// There is one shared persistent table, so it holds the lines of the last persistent
			// ID processed; the setups above mark at most one.
			if (nWotaType[i] == GameDefs.wota_persistent) {
				nCount = 0;
				j=0;
				while (true) {
					if (j>=nPersistentConvData_raw) break;
					if (isMatchWotaGroup(i, nWotaGroup_persistent[j])) {
						nPersistentConvOffs[nCount++] = j*3+1;
						if (nCount >= nMaxPersistentConvNum) Debug.Log ("OF:nMaxPersistentConvNum:"+i);
					}
					j++;
				}
				nPersistentConvNum = nCount;
			}
		} else if (nType == GameDefs.wota_bad){
			nCount = 0;
			j=0;
			while (true) {
				if (j>=nBadConvData_raw) break;
				if (isMatchMemberGroup(nMemberType, nMemberGroup_bad[j])&&isMatchWotaGroup(i, nWotaGroup_bad[j])) {
					nWotaConvOffs[i, nCount++] = j*3+2;
					if (nCount >= nMaxWotaConvNum) Debug.Log ("OF:nMaxWotaConvNum:bad:"+i);
				}
				j++;
			}
			nWotaConvNum[i] = nCount;
		}
		i++;	
	}

}


/// <summary>
/// wota_id only separates the member window (-1) from the wota window. A line counts as two if it
/// has a newline or exceeds 8 characters for the member window or 9 for the wota window; a
/// 10-character wota line therefore wraps.
/// </summary>
public void _SetConv(GameObject _label, GameObject _sheet, string str, int wota_id, bool bDispCount)
{
	int len;
	int kaigyou_num = 1;
	
	int idx;
	
	idx = str.IndexOf("\n", 0);
	
	if (idx == -1) {
		len = str.Length;
		if (wota_id==-1) {
			if (len > 8) kaigyou_num = 2;
		} else {
			if (len > 9) kaigyou_num = 2;
		}
	} else {
		kaigyou_num = 2;
	}
	
	if (kaigyou_num == 2) {
		Vector3 v =_sheet.transform.localScale;
		v.y=108.0f;
		_sheet.transform.localScale = v;
		
		Vector3 vv = _label.transform.localPosition;
		vv.y = 102f;
		_label.transform.localPosition = vv;
		
	} else {
		Vector3 v =_sheet.transform.localScale;
		v.y=85.0f;
		_sheet.transform.localScale = v;
		
		Vector3 vv = _label.transform.localPosition;
		vv.y = 74f;
		_label.transform.localPosition = vv;
	}

	// With counting on, the label starts as a blank and UpdateConvWin reveals the stored text
	// letter by letter.
	if (bDispCount) {
		_label.GetComponent<UILabel>().text = " ";
		if (wota_id==-1) {
			str4CountM = str;
			nConvDispCountLenM  = str.Length;
			bConvDispCountingM = true; 
			fConvDispCounterM  = 0;
		} else {
			str4CountW = str;
			nConvDispCountLenW  = str.Length;
			bConvDispCountingW = true; 
			fConvDispCounterW  = 0;
		}
	} else {
		_label.GetComponent<UILabel>().text = str;
		// Clears counting so UpdateConvWin cannot overwrite the text just set.
		if (wota_id==-1) bConvDispCountingM = false; else bConvDispCountingW = false;
	}
}


/// <summary>
/// Codes: -3 persistent pair, -2 member line on a bad shake, -1 member line on a flick miss, 0 or
/// more a wota ID. str1 goes to the wota window and str2 to the member window; an empty string
/// hides that window.
/// </summary>
public void DispConv(int wota_id, float time)
{
	int j;
	
	int offs;
	string str1 = null;
	string str2 = null;
	
	bool bDispCount;
	bDispCount = false;
	
	if (nFeverMode != GameDefs.fevermode_none) return;
	
	if (wota_id == -3) {
		j = UnityEngine.Random.Range(0,nPersistentConvNum); // 固定
		offs = nPersistentConvOffs[j];
		// The tutorial always uses the first persistent row's text pair.
		if (bGameModeTutorial) offs = 1;
		str1 = DialogueData.ConvStr_persistent[offs];
		str2 = DialogueData.ConvStr_persistent[offs+1];
		bDispCount = false;
		
	} else if (wota_id == -2) {
		
		str1 = string.Empty;
		str2 = DialogueData.ConvStr_shake_bad[nMemberType];
		bDispCount = false;
		
	} else if (wota_id == -1) {
		str1 = string.Empty;
		str2 = DialogueData.ConvStr_flickmiss[nMemberType];
		bDispCount = false;
	} else {
		
		int nType = nWotaType[wota_id];
		if (nType == GameDefs.wota_fever) {
			str1 = "頑張っているね。";
			str2 = "あ、あなたはっ！";
			bDispCount = false;
		} else if (nType == GameDefs.wota_favorite || nType == GameDefs.wota_normal || nType == GameDefs.wota_persistent) {
			j = UnityEngine.Random.Range(0,nMemberConvNum[wota_id]);
			offs = nMemberConvOffs[wota_id, j];
			// The tutorial lines are indexed three entries behind the tutorial pick counter that
			// SetNewWotaID advanced.
			if (bGameModeTutorial) offs = nTutorialMemberConvOffsTable[nTutorialWotaTableOffs-3];
			str2 = DialogueData.ConvStr_member[offs];

			j = UnityEngine.Random.Range(0,nWotaConvNum[wota_id]);
			offs = nWotaConvOffs[wota_id, j];
			if (bGameModeTutorial) offs = nTutorialWotaConvOffsTable[nTutorialWotaTableOffs-3];
			str1 = DialogueData.ConvStr_normal[offs];	
			
			
			
			// Letter-by-letter reveal is used only for favorite, normal and persistent wota.
			bDispCount = true;
			
		} else if (nType == GameDefs.wota_bad) {
			j = UnityEngine.Random.Range(0,nWotaConvNum[wota_id]);
			offs = nWotaConvOffs[wota_id, j];
			str1 = DialogueData.ConvStr_bad[offs];
			str2 = "・・・";	
			
			
			bDispCount = false;
		}
		
	}
	
	if (str1 == string.Empty) {
		ConvWinW.SetActive(false);
		bDispConvW = false;
	} else {
		_SetConv(ConvWinW_Label, ConvWinW_Sheet, str1, wota_id, bDispCount);
		ConvWinW.SetActive(true);
		bDispConvW = true;
		fConvWinW_Timer = time;
	}
	
	if (str2 == string.Empty) {
		ConvWinM.SetActive(false);
		bDispConvM = false;
	} else {
		_SetConv(ConvWinM_Label, ConvWinM_Sheet, str2, -1, bDispCount);
		// For wota lines the member reply is held back for fReserveDispConvMTime. Its timer is set
		// now, but UpdateConvWin counts it down only once the window is shown.
		if (wota_id>=0 || wota_id == -3) {
			ConvWinM.SetActive(false);
			bDispConvM = false;
			bReserveDispConvM = true;
			fReserveDispConvMCounter = fReserveDispConvMTime;
		} else {
			bReserveDispConvM = false;
			ConvWinM.SetActive(true);
			bDispConvM = true;
		}
		fConvWinM_Timer = time;
	}
}

/// <summary>
/// Also cancels a pending member reply, so it cannot reappear after the erase.
/// </summary>
public void EraseConvBoth()
{
	ConvWinM.SetActive(false);
	ConvWinW.SetActive(false);
	bDispConvM = false;
	bDispConvW = false;
	bReserveDispConvM = false;
}

public void EraseConvM()
{
	ConvWinM.SetActive(false);
	bDispConvM = false;
	bReserveDispConvM = false;
}

/// <summary>
/// Leaves a pending member reply in place.
/// </summary>
public void EraseConvW()
{
	ConvWinW.SetActive(false);
	bDispConvW = false;
}

public void DispStaffConv(int type, float time)
{
	bDispConvS = true;
	
	// Type 0 selects one announce sprite and any other type the other.
	if (type == 0) AnnounceSprite.GetComponent<UISprite>().spriteName = "game_06";
	else           AnnounceSprite.GetComponent<UISprite>().spriteName = "game_07";
	AnnounceSprite.SetActive(true);
	fConvWinS_Timer = time;
}
 
public void EraseStaffConv()
{
	AnnounceSprite.SetActive(false);
	bDispConvS = false;	
}

public void UpdateConvWin()
{
	int len;
	if (bDispConvM) {
		if (bConvDispCountingM) {
			fConvDispCounterM += Time.deltaTime;
			// Shown length is ceil(elapsed × speed). At 20 letters a second and 0.12 s it is
			// ceil(2.4) = 3. Once it reaches the full length the whole text is set and counting
			// stops.
			len = Mathf.CeilToInt(fConvDispCounterM*fLetterFlowSpeedM);
			
			if (len >= nConvDispCountLenM) {
				ConvWinM_Label.GetComponent<UILabel>().text = str4CountM;
				bConvDispCountingM = false;
			} else {
				ConvWinM_Label.GetComponent<UILabel>().text = str4CountM.Substring(0,len);
			}
		}
		
		// Timers run only while positive, so a time of 0 or less keeps the window up until it is
		// erased.
		if (fConvWinM_Timer > 0) {
			fConvWinM_Timer -= Time.deltaTime;
			if (fConvWinM_Timer <= 0) {
				EraseConvM();
			}
		}
	}
	
	// This runs after the member block, so a window shown here starts its reveal and timer on the
	// next call.
	if (bReserveDispConvM) {
		fReserveDispConvMCounter -= Time.deltaTime;
		if (fReserveDispConvMCounter <= 0) {
			bReserveDispConvM = false;
			ConvWinM.SetActive(true);
			bDispConvM = true;
		}
	}
	
	if (bDispConvW) {
		if (bConvDispCountingW) {
			fConvDispCounterW += Time.deltaTime;
			len = Mathf.CeilToInt(fConvDispCounterW*fLetterFlowSpeedW);
			
			if (len >= nConvDispCountLenW) {
				ConvWinW_Label.GetComponent<UILabel>().text = str4CountW;
				bConvDispCountingW = false;
			} else {
				ConvWinW_Label.GetComponent<UILabel>().text = str4CountW.Substring(0,len);
			}
		}
		
		if (fConvWinW_Timer > 0) {
			fConvWinW_Timer -= Time.deltaTime;
			if (fConvWinW_Timer <= 0) {
				EraseConvW();
			}
		}
	}
	
	
	// The staff announcement has only a timer, with no text reveal.
	if (bDispConvS) {
		if (fConvWinS_Timer > 0) {
			fConvWinS_Timer -= Time.deltaTime;
			if (fConvWinS_Timer <= 0) {
				EraseStaffConv();
			}
		}	
	}
}

}
