using UnityEngine;

public class KpSlot : MonoBehaviour {
	
	// 콜백, 슬롯의 버튼이 눌러졌을 때 호출됨
	public delegate void OnClick(GameObject item);
	public OnClick on_click;

	/// <summary>
	/// Shared by all slots, so only one slot at a time shows the clicked sprite.
	/// </summary>
	public static KpSlot current_clicked_slot = null;

	public tk2dUIItem button;
	public tk2dSlicedSprite normal_sprite;
	public tk2dSlicedSprite clicked_sprite;

	[HideInInspector]
	public GameObject item;

	public bool enable_click = true;

	void Awake() {
		SetClickedSprite(false);
	}

	void OnEnable() {
		// Subscribed only while enabled, so a disabled slot gets no clicks and the handler is not
		// added twice.
		button.OnClickUIItem += OnButtonClick;
	}

	void OnDisable() {
		button.OnClickUIItem -= OnButtonClick;
	}

	public void Load(GameObject item) {
		this.item = item;
		
		// 아이템 설정
		KpHelper.SetTransformContanierItem(gameObject, item, 0.8f);
	}

	public void SetClickedSprite(bool clicked = true) {
		// normal
		normal_sprite.gameObject.SetActive(!clicked);
		
		// clicked
		clicked_sprite.gameObject.SetActive(clicked);
	}

	// 다른 모든 슬롯의 버튼 스프라이트는 normal로, 이 슬롯의 버튼 스프라이트만 clicked로 설정
	public void SetAsClickedSlot() {
		// 이전에 눌러졌던 슬롯
		if(current_clicked_slot != null) {
			current_clicked_slot.SetClickedSprite(false);
		}
		
		// 현재 눌린 슬롯
		SetClickedSprite(true);
		current_clicked_slot = this;
	}

	// 해당 아이템에 살짝 떠있는 효과를 부여
	public void PlayFloat() {
		print("PlayFloat");
		item.AddComponent<SimpleFloat>();
		// move and speed are set before Play starts.
		item.GetComponent<SimpleFloat>().move = 30;
		item.GetComponent<SimpleFloat>().speed = 0.001f;
		StartCoroutine(item.GetComponent<SimpleFloat>().Play());
	}

	public void StopFloat() {
		SimpleFloat float_script = item.GetComponent<SimpleFloat>(); 
		if(float_script != null) {
			Destroy(float_script);
		}
	}

	private void OnButtonClick(tk2dUIItem item) {
		// With clicks disabled, the press does nothing: no highlight and no callback.
		if(enable_click) {
			SetAsClickedSlot();
		
			// 콜백
			if(on_click != null) {
				// Passes the item loaded into the slot, not the pressed tk2dUIItem.
				on_click(this.item);
			}
		}
	}
}
