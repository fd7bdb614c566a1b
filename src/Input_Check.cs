/*
 * Drives a scrolling photo list from swipe input: each frame it eases a portrait strip
 * (Photo_Base, moved in y) or a landscape strip (Photo_Base_Land, moved in x) toward a swipe
 * target, and slides a detail panel (Image_Base) sideways. Each orientation keeps a target, an
 * eased position and an offset that carries earlier drags into the next one. Whenever one strip
 * moves, the other strip's state is reset to the same fraction of its range, using the scrollbar
 * values. Crossing a page border calls Photo_Read.Set_Next or Set_Prev, and the borders of both
 * strips step together. Both ranges stay 0 until SetLimit and SetLimit_Land are called.
 */
using UnityEngine;
using UnityEngine.UI; // UIを扱うのに必要

public class Input_Check : MonoBehaviour {
	public Photo_Read Photo_Read;
	public RectTransform Photo_Base;
	public RectTransform Photo_Base_Land;
	public RectTransform Image_Base;
	public View_Swipe view_Swipe;

	public Scrollbar bar;
	public Scrollbar bar_Land;
	private int data_num;

	/// <summary>
	/// Portrait y position at which the next page is requested; the current page band is
	/// [nextBorder - 720, nextBorder], so the start value 720 covers 0 to 720.
	/// </summary>
	private float nextBorder = 720.0f;
	/// <summary>
	/// Landscape page border; it moves by 1080 whenever the portrait border moves by 720, and the
	/// reverse, so both stay in step.
	/// </summary>
	private float nextBorder_Land = 3240.0f;

	private float limit;
	private float limit_Land;

	/// <summary>
	/// Set once in Start, as the engine forbids reading the screen while the component is being
	/// created; a later change in screen width does not move this swipe threshold.
	/// </summary>
	private float sideBorder;

	/// <summary>
	/// The detail panel target is always clamped to the range -1200 to 0.
	/// </summary>
	private const int SIDE_LIMIT = 1200;
	private const int BODER_ONE = 720;
	private const int BODER_ONE_LAND = 1080;

	private int PHOTO_OFFSET_Y = 20;

	//----------------------------------------------------------
	// 縦

	//----------------------------------------------------------
	float targetMove_V; // スワイプ値
	/// <summary>
	/// Portrait scroll state: the target from the swipe, the eased position actually shown, the
	/// offset added to the raw drag so that a new drag continues from where the last one ended, and
	/// a pending offset applied once after release.
	/// </summary>
	float nowMove_V; // 座標値
	float offset_V; // オフセット値
	float reserveOffset_V; // オフセット値
	bool  reserve_V;

	//----------------------------------------------------------
	// 横

	//----------------------------------------------------------
	float targetMove_V_Land; // スワイプ値
	float nowMove_V_Land; // 座標値
	float offset_V_Land; // オフセット値
	float reserveOffset_V_Land; // オフセット値
	bool  reserve_V_Land;

	//----------------------------------------------------------
	// 詳細

	//----------------------------------------------------------
	float targetMove_H; // スワイプ値
	float nowMove_H; // 座標値
	float offset_H; // オフセット値

	public bool VERTICAL = true;
	public bool LANDSCAPE;

	// Use this for initialization
	void Start() {
		sideBorder = Screen.width * 0.35f;
	}

	// Update is called once per frame
	void Update() {
		// 縦
		if (!LANDSCAPE) {
			// In portrait with VERTICAL false, swipes do not change the vertical target, but
			// easing below still runs toward the last target.
			if (VERTICAL) {
				//----------------------------------------------------------
				// 縦　スワイプ値計算処理

				// スワイプコントロールを示す番号と
				// スワイプレンジの値を取得する
				if (view_Swipe.GetNowSwipe () == View_Swipe.SwipeDirection.DOWN ||
					view_Swipe.GetNowSwipe () == View_Swipe.SwipeDirection.UP) {
					// Example: with offset_V 500 and a swipe range of 200, the target is 700
					// before the clamps below.
					targetMove_V = view_Swipe.GetSwipeRangeVec ().y + offset_V;
				} else if (reserve_V) {
					// Runs on the first later frame that is not an up/down swipe: the released
					// drag is folded into the offset, plus half of the distance still left to
					// ease. Example: drag 300, target 300, shown 200 gives an offset of 0 + 300 +
					// 50 = 350 for the next drag.
					offset_V += reserveOffset_V + (targetMove_V - nowMove_V) * 0.5f;
					reserve_V = false;
				}
				// Clamping also resets the offset, so a drag past either end builds up no hidden
				// overshoot.
				if (targetMove_V < 0) {
					targetMove_V = 0;
					offset_V = 0;
				}
				if (targetMove_V > limit) {
					targetMove_V = limit;
					offset_V = limit;
				}
				// The editor reads the mouse and devices read only the first touch; either way,
				// release only records the drag here, and the offset changes on a later frame.
				if (Application.isEditor) {
					if (Input.GetMouseButtonUp (0)) {
						reserveOffset_V = view_Swipe.GetSwipeRangeVec ().y;
						reserve_V = true;
					}
				} else if (Input.touchCount > 0) {
				var touch = Input.touches[0];
						if (touch.phase == TouchPhase.Ended) {
							// 最後にドラッグした分をオフセットに保存して
							// 次回以降その値をスワイプ値と足して使用する
							reserveOffset_V = view_Swipe.GetSwipeRangeVec ().y;
							reserve_V = true;
						}
					}
				}

				//----------------------------------------------------------
				// 横　スワイプ値計算処理

				// スワイプコントロールを示す番号と
				// スワイプレンジの値を取得する
				if (view_Swipe.GetNowSwipe () == View_Swipe.SwipeDirection.LEFT ||
					view_Swipe.GetNowSwipe () == View_Swipe.SwipeDirection.RIGHT) {
					// Beyond sideBorder the panel snaps fully to -1200 or 0, and that side is
					// stored as the offset; smaller drags follow the finger from the stored
					// offset.
					float v = view_Swipe.GetSwipeRangeVec ().x;
					targetMove_H = v + offset_H;
					if (v < -sideBorder) {
						targetMove_H = -SIDE_LIMIT;
						offset_H = -SIDE_LIMIT;
					}
					if (v > sideBorder) {
						targetMove_H = 0;
						offset_H = 0;
					}
					if (targetMove_H > 0) {
						targetMove_H = 0;
					}
					if (targetMove_H < -SIDE_LIMIT) {
						targetMove_H = -SIDE_LIMIT;
					}
				}
				// While VERTICAL is set, the panel target is forced to 0 every portrait frame,
				// whatever the swipe.
				if (VERTICAL) {
					targetMove_H = 0;
				}

				//----------------------------------------------------------
				// 座標値の更新

				// スワイプ値と座標値に差がある場合のみ
				// 座標値を更新します
				if (nowMove_V != targetMove_V) {
					// 全体の座標値の増減計算
					float gap = targetMove_V - nowMove_V;
					// イージング処理
					nowMove_V += gap * 0.1f;
					// イージングした値をセットする
					Vector3 d = new Vector3 (0, nowMove_V, 0);
					// Each frame closes 10% of the remaining gap: for a target of 720 from 0, the
					// shown value goes 72, then 136.8, then about 195; positions are written only
					// while a gap remains.
					Photo_Base.localPosition = d;
					// The bar shows the fraction of the range reached; for example, 845 of limit
					// 1690 gives 0.5.
					bar.value = nowMove_V / limit;

					// Landscape target, position and offset all jump to the same fraction, so a
					// later switch to landscape resumes at the matching spot without easing from
					// an old one.
					targetMove_V_Land = bar.value * limit_Land;
					bar_Land.value = bar.value;
					nowMove_V_Land = targetMove_V_Land;
					offset_V_Land = targetMove_V_Land;
					Photo_Base_Land.localPosition = new Vector3 (bar.value * limit_Land, 0, 0);

					// At most one page step happens per frame; if Set_Next or Set_Prev returns
					// false, the borders stay and the check repeats next frame.
					if (nowMove_V > nextBorder) {
						if (Photo_Read.Set_Next ()) {
							nextBorder += BODER_ONE;
							nextBorder_Land += BODER_ONE_LAND;
						}
					} else if (nowMove_V < nextBorder - BODER_ONE) {
						if (Photo_Read.Set_Prev ()) {
							nextBorder -= BODER_ONE;
							nextBorder_Land -= BODER_ONE_LAND;
						}
					}
				}

				if (nowMove_H != targetMove_H) {
					// 詳細情報の座標値の増減計算
					float gap = targetMove_H - nowMove_H;
					// イージング処理
					nowMove_H += gap * 0.1f;
					if (VERTICAL) {
						nowMove_H = 0;
					}
					// イージングした値をセットする
					Vector3 d = new Vector3 (nowMove_H, PHOTO_OFFSET_Y, 0);
					// Only x moves; y stays at PHOTO_OFFSET_Y.
					Image_Base.localPosition = d;
				}
			} else { // 横

				//----------------------------------------------------------
				// 横　スワイプ値計算処理

				// スワイプコントロールを示す番号と
				// スワイプレンジの値を取得する
				if (view_Swipe.GetNowSwipe () == View_Swipe.SwipeDirection.LEFT ||
					view_Swipe.GetNowSwipe () == View_Swipe.SwipeDirection.RIGHT) {
					// Landscape mirrors the portrait logic on the x axis, with LEFT/RIGHT swipes,
					// its own offset and limit_Land.
					targetMove_V_Land = view_Swipe.GetSwipeRangeVec ().x + offset_V_Land;
				} else if (reserve_V_Land) {
					offset_V_Land += reserveOffset_V_Land + (targetMove_V_Land - nowMove_V_Land) * 0.5f;
					reserve_V_Land = false;
				}
				if (targetMove_V_Land < 0) {
					targetMove_V_Land = 0;
					offset_V_Land = 0;
				}
				if (targetMove_V_Land > limit_Land) {
					targetMove_V_Land = limit_Land;
					offset_V_Land = limit_Land;
				}
				if (Application.isEditor) {
					if (Input.GetMouseButtonUp (0)) {
						reserveOffset_V_Land = view_Swipe.GetSwipeRangeVec ().x;
						reserve_V_Land = true;
					}
				} else if (Input.touchCount > 0) {
				var touch = Input.touches[0];
						if (touch.phase == TouchPhase.Ended) {
							// 最後にドラッグした分をオフセットに保存して
							// 次回以降その値をスワイプ値と足して使用する
							reserveOffset_V_Land = view_Swipe.GetSwipeRangeVec ().x;
							reserve_V_Land = true;
						}
					}

				//----------------------------------------------------------
				// 座標値の更新

				// スワイプ値と座標値に差がある場合のみ
				// 座標値を更新します
				if (nowMove_V_Land != targetMove_V_Land) {
					// 全体の座標値の増減計算
					float gap = targetMove_V_Land - nowMove_V_Land;
					// イージング処理
					nowMove_V_Land += gap * 0.1f;
					// イージングした値をセットする
					Vector3 d = new Vector3 (nowMove_V_Land, 0, 0);
					Photo_Base_Land.localPosition = d;
					bar_Land.value = nowMove_V_Land / limit_Land;

					// Portrait state is reset to the same fraction, the counterpart of the sync in
					// the portrait branch.
					targetMove_V = bar_Land.value * limit;
					bar.value = bar_Land.value;
					nowMove_V = targetMove_V;
					offset_V = targetMove_V;
					Photo_Base.localPosition = new Vector3 (0, bar_Land.value * limit, 0);

					// Landscape pages every 1080 units, and both borders step together.
					if (nowMove_V_Land > nextBorder_Land) {
						if (Photo_Read.Set_Next ()) {
							nextBorder_Land += BODER_ONE_LAND;
							nextBorder += BODER_ONE;
						}
					} else if (nowMove_V_Land < nextBorder_Land - BODER_ONE_LAND) {
						if (Photo_Read.Set_Prev ()) {
							nextBorder_Land -= BODER_ONE_LAND;
							nextBorder -= BODER_ONE;
						}
					}
				}
			}
		}

		public void SetVertical(bool f) {
			VERTICAL = f;
		}

		public void SetLandscape(bool f) {
			LANDSCAPE = f;
		}

		//----------------------------------------------------------
		public void SetLimit(int num) {
			data_num = num;
			// Portrait range: num 5 gives limit = 720 * 2 + 250 = 1690 and a bar thumb of 1/4 of
			// the track; num of 2 or less hides the bar and fixes the range at 0.
			if (num <= 2) {
				limit = 0;
				bar.gameObject.SetActive (false);
				bar.size = 1;
			} else {
				limit = BODER_ONE * (num - 3) + 250;
				bar.size = 1.0f / (num - 1);
			}
		}

		public void SetLimit_Land(int num) {
			// Landscape range: num 4 gives 1080 * 3 = 3240 and a thumb of 1/4; num of 1 or less
			// hides the bar and fixes the range at 0.
			if (num <= 1) {
				limit_Land = 0;
				bar_Land.gameObject.SetActive (false);
				bar_Land.size = 1;
			} else {
				limit_Land = BODER_ONE_LAND * (num - 1);
				bar_Land.size = 1.0f / num;
			}
		}

		//----------------------------------------------------------
		public int GetDataNum() {
			return data_num;
		}

		/// <summary>
		/// Sets the panel target directly and Update eases toward it, but while VERTICAL is set the
		/// next portrait frame resets the target to 0.
		/// </summary>
		public void Set_targetMove_H(int pos) {
			targetMove_H = pos;
		}
	}
