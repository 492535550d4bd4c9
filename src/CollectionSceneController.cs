using UnityEngine;

public class CollectionSceneController : MonoBehaviour {

	public GlobalInformationBar global_info_bar; // 전역 정보 바
	public KpProgressBar collection_bar; // 몬스터 수집 바
	public tk2dUIItem close_button; // 닫기버튼
	public KpLevelLoader level_loader; // 레벨 이동기
	public MonsterCollection monster_collection; // 몬스터 그룹
	public tk2dTextMesh capture_count_text; // 잡은 수 텍스트
	public tk2dTextMesh rank_text; // 진화 단계 텍스트		
	public GameObject monster_container;
	public GameObject image_question; // 몬스터를 못잡았으면 물음표 이미지
	public KpMessageBox greet_box; // 몬스터 대사 메시지 박스
	public BattleTypeIcon battle_type_icon; // 이매지
	public tk2dUIItem sell_button; // 팔기 버튼
	public tk2dUIItem tame_button; // 길들이기 버튼
	public KpMessageBox yn_box; //예아니오메시지박스
	public KpMessageBox ok_box; // 예 메시지 박스

	KpMusicPlayer music_player;

	Monster monster; // 표시할 몬스터
	int[] pet_ids;  // 펫 아이디 모음
	int pet_sum; // 길들이기된 펫의 수

	void Awake() 
	{
		AdmobAd.Instance().ShowBannerAd();
		// Ads are requested every time this screen wakes, before anything else is set up.
		KpSkippableInterstitialAd.TryShowInsterstitialAd(6);

		music_player = GameObject.FindWithTag("MUSIC_PLAYER")
			.GetComponent<KpMusicPlayer>();
		monster_collection.on_monster_click = OnMonsterClick;
		// One entry per pet slot; a 0 entry means the slot is empty.
		pet_ids = new int[GameInfo.MAX_PET_SLOT_COUNT];

		ReadPetIds();
	}

	void Start () 
	{
		monster_collection.Load();
		RefreshCollectionBar();
		Monster mon = Monster.GetMonster(1); // 초기 몬스터
		RefreshMonsterArea(mon);
		// Only the shown copy is kept; RefreshMonsterArea clones the monster, so the one fetched
		// here is destroyed right away.
		Destroy(mon.gameObject);
	}

	/// <summary>
	/// Handlers are removed in OnDisable, so re-enabling the screen never subscribes them twice.
	/// </summary>
	void OnEnable() {
		close_button.OnClickUIItem += OnButtonClick;
		sell_button.OnClickUIItem += OnButtonClick;
		tame_button.OnClickUIItem += OnButtonClick;
	}

	void OnDisable() {
		close_button.OnClickUIItem -= OnButtonClick;
		sell_button.OnClickUIItem -= OnButtonClick;
		tame_button.OnClickUIItem -= OnButtonClick;
	}

	// 펫 박스에 있는 펫의 아이디를 찾는다.
	void ReadPetIds () 
	{
		pet_sum = 0;
		for (int i = 0; i < pet_ids.Length; i++) 
		{
			// Pet box slots are numbered from 1, array indices from 0.
			pet_ids[i] = GameDB.ReadFromPetBox(i + 1);
			if (pet_ids[i] != 0) {
				++pet_sum;
			}
		}
	}

	// 주어진 몬스터가 펫인지 확인한다.
	bool IsPet (Monster mon) {
		for (int i = 0; i < pet_ids.Length; i++) {
			if (mon != null && pet_ids[i] == mon.monster_id) {
				return true; // 펫임.
			}
		}
		return false; // 펫이 아님.
	}

	// 수집 게이지바 갱신
	void RefreshCollectionBar() {
		int count = GameDB.ReadTotalMonsterCaptureCount();
		int all = GameInfo.TOTAL_NORMAL_MONSTER_COUNT + GameInfo.TOTAL_SPECIAL_MONSTER_COUNT; 
		collection_bar.SetValue(count, all, false);
		collection_bar.SetPercentText(count, all);
	}

	// 몬스터 영역을 갱신한다. 
	void RefreshMonsterArea(Monster mon) 
	{
	   if(monster != null)
	   	   Destroy(monster.gameObject);

	   // Shows a clone, replacing any earlier one; the caller keeps ownership of the monster
	   // passed in.
	   monster = Instantiate(mon.gameObject).GetComponent<Monster>();
	   monster_container.SetTransformContanierItem(monster.gameObject,
			0.95f);

		if (monster.capture_count > 0) { // 잡은 적이 있는 경우
			battle_type_icon.SetIcon(monster.battle_type);
            greet_box.PlayTypeWriter(monster.monster_name + " : " + monster.greet);
		} else { // 잡은 적이 없는 겨우..
			battle_type_icon.gameObject.SetActive(false);
            greet_box.PlayTypeWriter(KpExtendedMethod.Tr("CAPTURE_METHOD") + " : " + monster.capture_hint);
			// A monster never captured is drawn as a black silhouette with its capture hint in
			// place of its greeting.
			monster.GetComponent<tk2dSprite>().color = Color.black;
		}
		image_question.SetActive(monster.capture_count <= 0); // 몬스터를 못잡았으면 물음표 이미지

		sell_button.gameObject.SetActive(monster.capture_count > 0); // 몬스터를 잡은 경우에만 팔기 버튼이 활성화
		tame_button.gameObject.SetActive(monster.capture_count > 0); // 몬스터를 잡은 경우에만 길들이기 버튼이 활성화

        // The count text appears only from two captures up, e.g. "x3"; one capture shows nothing.
        if (monster.capture_count < 2) {
           capture_count_text.text = string.Empty;
        } else {
           capture_count_text.text = string.Format("x{0}", monster.capture_count);
        }
        capture_count_text.Commit();
	}

	void OnButtonClick(tk2dUIItem item) 
	{
		if(item == close_button) { // 메인 씬으로 복귀
			level_loader.LoadLevel(KpLevelLoader.prev_scene_name);
		} else if (item == sell_button) {
			// The last captured copy cannot be sold, so a sale always leaves at least one.
			if (monster.capture_count == 1) { // 몬스터를 1마리만 가지고 있으면 더이상 팔지 못함.
				KpMessageBox.Show(ok_box, KpExtendedMethod.Tr("SORRY"),
						KpExtendedMethod.Tr("CANNOT_SELL_MONSTER_MSG"));
			} else {
                KpMessageBox.Show(yn_box, KpExtendedMethod.Tr("SELL"),
						KpExtendedMethod.Tr("SELL_MONSTER_CONFIRM_MSG") + "`[" + KpExtendedMethod.Tr("PRICE") + ": " + monster.price + "G]",
						Sell);
			}
		} else if (item == tame_button) {
			// 펫 박스에 있는 펫의 개수를 읽는다.
			int pet_sum = 0;
			bool already_pet = false;
			for (int i = 0; i < pet_ids.Length; i++) 
			{
				pet_ids[i] = GameDB.ReadFromPetBox(i + 1);
				if (pet_ids[i] != 0) {
					++pet_sum;
				}
				if (pet_ids[i] == monster.monster_id) {
					already_pet = true; // 이미 펫이 되었음을 알림.
				}
			}

			if (already_pet) {
				KpMessageBox.Show(ok_box, KpExtendedMethod.Tr("TAME"),
						KpExtendedMethod.Tr("ALREADY_TAMED"));
				return;
			}

			// Taming is refused when the monster is already a pet, when every slot is taken, or
			// when no pet collar is left; only then is confirmation asked.
			if (pet_sum >= GameInfo.MAX_PET_SLOT_COUNT) { // 펫 박스가 꽉찼다면..
				KpMessageBox.Show(ok_box, KpExtendedMethod.Tr("SORRY"),
						KpExtendedMethod.Tr("FULL_PET_BOX_MSG"));
			} else {
				if (GameDB.ReadItemRemainCount(Item.PET_COLLAR_ITEM_ID) <= 0) { // 펫 목걸이가 모자람.
					KpMessageBox.Show(ok_box, KpExtendedMethod.Tr("SORRY"),
						KpExtendedMethod.Tr("LACK_OF_PET_COLLAR"));
				} else {
					KpMessageBox.Show(yn_box, KpExtendedMethod.Tr("TAME"),
						KpExtendedMethod.Tr("DO_YOU_USE_PET_COLLAR"),
						Tame);
				}
			}
		}
	}

	// 팔기
	void Sell () {
		// Gold is added before the count drops, and the area refresh then reflects the new count
		// and hides the count text at one.
		GameDB.gold += monster.price; // 골드를 추가한다.
		--monster.capture_count; // 가지고 있는 몬스터 리스트에서 이 몬스터를 한마리 뺀다.

		music_player.PlaySound("cash");

		global_info_bar.Refresh(); // 전역 정보바 갱신
		RefreshMonsterArea(monster); // 몬스터 영역 갱신
		KpMessageBox.Show(ok_box, KpExtendedMethod.Tr("THANKS"),
				KpExtendedMethod.Tr("SELL_COMPLETE")); // 메시지 박스
	}

	// 길들이기
	void Tame () {
		// 펫 목걸이 1개를 감소
		int item_remain_count = GameDB.ReadItemRemainCount(Item.PET_COLLAR_ITEM_ID);
		GameDB.WriteItemRemainCount(Item.PET_COLLAR_ITEM_ID, item_remain_count - 1);

		// 펫 박스에 추가
		for (int i = 0; i < GameInfo.MAX_PET_SLOT_COUNT; ++i) {
			if (GameDB.ReadFromPetBox(i + 1) == 0) {
				GameDB.WriteToPetBox(i + 1, monster.monster_id);
				break;
			}
		}
		// Resyncs pet_ids and pet_sum with the box just written.
		ReadPetIds(); // 펫 정보 복제
		RefreshMonsterArea(monster); // 몬스터 갱신

		music_player.PlaySound("use_item");
		KpMessageBox.Show(ok_box, monster.monster_name, KpExtendedMethod.Tr("SAVE_AS_TAME_MSG"));
	}

	void OnMonsterClick(Monster mon) 
	{
		RefreshMonsterArea(mon);			
	}

}
