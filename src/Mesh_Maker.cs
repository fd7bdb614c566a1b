/*
 * Builds a flat, editable mesh from eight pin points given in 2D canvas pixels, with one handle
 * object per vertex, and pushes vertex edits to the mesh every frame. The grid has 5 columns of 8
 * vertices, with index = column * 8 + row, and row r comes from PinPoints[7 - r]. Column 0 lies at
 * x = 0, column 1 at the pin x, columns 2 and 3 one and two thirds of the way to RX, and column 4
 * at RX. Mode_Change cycles between moving handles 11 and 13, rotating about handles 9 and 14, and
 * a view-only mode; SetVertex_PARA and SetVertex_SPIN move the affected rows and re-spread the
 * inner columns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; // UIを扱うのに必要

public class Mesh_Maker : MonoBehaviour {
	/// <summary>
	/// Kept in the same order as vertexList; Position_Reset and SetVertex_* index both lists with
	/// the same number.
	/// </summary>
	List<Move_Vertex> Move_Vertices = new List<Move_Vertex>();
	/// <summary>
	/// World size matched to size_2D in pixels: x scales by 3.24 / 540 = 0.006 per pixel and y by
	/// 3.70 / 620 ≈ 0.00597.
	/// </summary>
	Vector2 size = new Vector2 (SIZE_3D_X, SIZE_3D_Y);
	Vector2 size_2D = new Vector2 (SIZE_2D_X, SIZE_2D_Y);

	private const float SIZE_3D_X = 6.48f;
	private const float SIZE_3D_Y = 7.40f;
	private const int SIZE_2D_X = 1080;
	private const int SIZE_2D_Y = 1240;

	List<Vector3> vertexList = new List<Vector3> ();
	/// <summary>
	/// Copy of the vertices as Make built them; Position_Reset restores from it.
	/// </summary>
	List<Vector3> vertexListBackup = new List<Vector3> ();
	List<Vector2> uvList = new List<Vector2>();
	List<int> indexList = new List<int> ();

	/// <summary>
	/// Start builds from whatever this holds at that moment, so pins set later need MeshUpdate to
	/// take effect.
	/// </summary>
	Vector3[] PinPoints = new Vector3[8];
	public Point_Mover_3D Point_Mover_3D;

	Mesh mesh;
	public GameObject bit;
	public GameObject bit_base;
	List<GameObject> bits = new List<GameObject> ();
	public Material mat;
	public Material mat_b;
	public Material mat_o;

	private const int MODE_LIMIT = 3;
	/// <summary>
	/// x of column 4, and the point that columns 2 and 3 blend toward.
	/// </summary>
	private float RX;

	public Text mode_tex;
	public Text point1;
	public Text point2;

	/// <summary>
	/// Cycled through 0, 1, 2 by Mode_Change; mode 2 blocks both SetVertex methods.
	/// </summary>
	int Mode = 0;

	// Use this for initialization
	void Start () {
		mesh = new Mesh ();
		Make ();
		mesh.SetVertices (vertexList);
		mesh.SetUVs(0, uvList);
		mesh.SetIndices(indexList.ToArray(), MeshTopology.Triangles, 0);

		GetComponent<MeshFilter> ().sharedMesh = mesh;
		GetComponent<MeshRenderer> ().material = mat;
	}

	// Update is called once per frame
	void Update () {
		// Re-uploads vertexList every frame, so SetVertex_* and Position_Reset changes show on the
		// next frame; UVs and triangles stay as Make built them.
		mesh.SetVertices (vertexList);

		GetComponent<MeshFilter> ().sharedMesh = mesh;
	}

	public void Position_Reset() {
		// Relies on vertexList, vertexListBackup and Move_Vertices having equal length, which Make
		// keeps at 40.
		for (int i = 0; i < vertexList.Count; i++) {
			vertexList [i] = vertexListBackup [i];
			Move_Vertices [i].Set_Pos (vertexList [i]);
			Move_Vertices [i].gameObject.GetComponent<Drug_3D> ().Reset ();
		}
		Point_Mover_3D.Reset_pos ();
	}

	public void Set_Material(Material m) {
		mat = m;
		GetComponent<MeshRenderer> ().material = mat;
	}

	public void Set_PinPoints(Vector3[] vector3s) {
		for (int i = 0; i < 8; i++) {
			PinPoints [i] = vector3s [i];
		}
	}

	public void MeshUpdate() {
		// mesh exists only after Start, so a call before that does nothing.
		if (mesh != null) {
			// Make instantiates a fresh set of handle objects on each call; earlier ones stay in
			// bits until bit_break destroys them.
			Make ();
			mesh.SetVertices (vertexList);
			mesh.SetUVs(0, uvList);
			mesh.SetIndices (indexList.ToArray (), MeshTopology.Triangles, 0);
			GetComponent<MeshFilter> ().sharedMesh = mesh;
			GetComponent<MeshRenderer> ().material = mat;
		}
	}

	private void Make () {
		Vector3 tempVec = new Vector3 (0, 0, 0);
		Vector2 tempVec2 = new Vector2 (0, 0);

		Move_Vertices.Clear ();
		vertexList.Clear ();
		vertexListBackup.Clear ();
		uvList.Clear ();
		indexList.Clear ();

		for (int i = 7; i >= 0; i--) {
			// Example: a pin y of 620 px maps to 620 / 620 * 3.7 + 1 = 4.7; every column is
			// shifted up by 1.
			tempVec.y = PinPoints [i].y / (size_2D.y / 2.0f) * (size.y / 2.0f) + 1; // 足し１(縦だけ) 変換後 = 変換前 ÷ サイズ ＊ ３Dサイズ
			vertexList.Add (new Vector3 (0, tempVec.y, 0));
			vertexListBackup.Add (new Vector3 (0, tempVec.y, 0));
		}

		for (int i = 7; i >= 0; i--) {
			// Example: a pin x of 540 px maps to 540 / 540 * 3.24 = 3.24.
			tempVec.x = PinPoints [i].x / (size_2D.x / 2.0f) * (size.x / 2.0f);
			tempVec.y = PinPoints [i].y / (size_2D.y / 2.0f) * (size.y / 2.0f) + 1;
			vertexList.Add (tempVec);
			vertexListBackup.Add (tempVec);
		}

		RX = 2.916f; //ピンの特性上、定数値

		for (int j = 1; j < 3; j++) {
			for (int i = 7; i >= 0; i--) {
				// Linear blend from the pin's world x toward RX, one third for j = 1 and two
				// thirds for j = 2; a pin x of 0.5 gives about 1.305 and 2.111.
				tempVec.x = PinPoints [i].x / (size_2D.x / 2.0f) * (size.x / 2.0f) + (RX - PinPoints [i].x / (size_2D.x / 2.0f) * (size.x / 2.0f)) * j / 3.0f;
				tempVec.y = PinPoints [i].y / (size_2D.y / 2.0f) * (size.y / 2.0f) + 1; 
				vertexList.Add (tempVec);
				vertexListBackup.Add (tempVec);
			}
		}

		for (int i = 7; i >= 0; i--) {
			tempVec.y = PinPoints [i].y / (size_2D.y / 2.0f) * (size.y / 2.0f) + 1;
			vertexList.Add (new Vector3 (RX, tempVec.y, 0));
			vertexListBackup.Add (new Vector3 (RX, tempVec.y, 0));
		}

		for (int i = 0; i < vertexList.Count; i++) {
			// The UV is rotated: world y picks u (flipped) and world x picks v. A vertex at x = 0,
			// y = 1.4 gives UV (0.5, 0.5), and one at y = 5.1 gives u = 0.
			tempVec2.x = (vertexList [i].x + (size.x / 2.0f)) / size.x;
			tempVec2.y = (vertexList [i].y - 1.4f + (size.y / 2.0f)) / size.y;
			uvList.Add (new Vector2 (1 - tempVec2.y, tempVec2.x));
		}

		//四角形ポリゴンを横長に並べて作っていく部分

		for (int i = 0; i < 4; i += 1) {
			// First triangle of each quad between columns i and i + 1; for the quad starting at
			// index a, it is (a, a + 1, a + 8), over 4 × 7 quads.
			for (int j = 0; j < 7; j += 1) {
				indexList.Add (j + i * 8);
				indexList.Add (j + i * 8 + 1);
				indexList.Add (j + i * 8 + 8);
			}
		}

		for (int i = 5; i > 1; i -= 1) {
			// Second triangle of the same quads, (a + 9, a + 8, a + 1): i = 5, j = 1 gives 39, 38,
			// 31 for a = 30, and i = 2, j = 7 reaches a = 0.
			for (int j = 1; j < 8; j += 1) {
				indexList.Add (i * 8 - j);
				indexList.Add (i * 8 - j - 1);
				indexList.Add (i * 8 - j - 8);
			}
		}

		for (int i = 0; i < 5; i += 1) {
			for (int j = 0; j < 8; j += 1) {
				int num = i * 8 + j;
				// The handle sits 0.01 in front of its vertex in z; Set_Maker gives it this maker
				// and its vertex index.
				GameObject gameObj = Instantiate (bit, new Vector3 (vertexList [num].x, vertexList [num].y, 0 - 0.01f), Quaternion.Euler (-90, 0, 0));
				gameObj.GetComponent<Move_Vertex> ().Set_Maker (this, num);

				Move_Vertices.Add (gameObj.GetComponent<Move_Vertex> ());
				bits.Add (gameObj);
				gameObj.transform.parent = bit_base.transform;
				gameObj.transform.localScale = new Vector3 (0.02f, 0.02f, 0.02f);
				gameObj.SetActive (false);

				bits.Add (gameObj);
				// Only handles 11 (row 3, slot 0) and 13 (row 5, slot 1) start visible; 9 and 14
				// get SetModeS and slots 2 and 3, and Mode_Change shows them.
				if (i == 1 && j == 3) {
					gameObj.SetActive (true);
					Point_Mover_3D.Data_Set (gameObj, 0);
					gameObj.GetComponent<MeshRenderer> ().material = mat_b;
				}
				if (i == 1 && j == 5) {
					gameObj.SetActive (true);
					Point_Mover_3D.Data_Set (gameObj, 1);
					gameObj.GetComponent<MeshRenderer> ().material = mat_o;
				}

				if (i == 1 && j == 1) {
					gameObj.GetComponent<Drug_3D> ().SetModeS();
					Point_Mover_3D.Data_Set (gameObj, 2);
					gameObj.GetComponent<MeshRenderer> ().material = mat_b;
				}
				if (i == 1 && j == 6) {
					gameObj.GetComponent<Drug_3D> ().SetModeS();
					Point_Mover_3D.Data_Set (gameObj, 3);
					gameObj.GetComponent<MeshRenderer> ().material = mat_o;
				}
			}
		}
	}

	public void bit_break() {
		for (int i = 0; i < bits.Count; i++) {
			// Destroys each held handle object, then empties the list.
			Destroy (bits [i]);
		}
		bits.Clear ();
	}

	public void Mode_Change() {
		// Starting from 0, successive calls give 1, 2, 0, and so on, so the first call switches to
		// rotation.
		Mode ++;
		if (Mode == MODE_LIMIT) {
			Mode = 0;
		}
		if(Mode == 0){
			// Translation mode shows handles 11 and 13 and hides 9 and 14, matching the setup in
			// Make.
			for (int i = 0; i < bits.Count; i++) {
				if (bits [i].GetComponent<Move_Vertex> ().num == 14) {
					bits [i].SetActive (false);
				}
				if (bits [i].GetComponent<Move_Vertex> ().num == 10 - 1) {
					bits [i].SetActive (false);
				}

				if (bits [i].GetComponent<Move_Vertex> ().num == 12 - 1) {
					bits [i].SetActive (true);
				}
				if (bits [i].GetComponent<Move_Vertex> ().num == 14 - 1) {
					bits [i].SetActive (true);
				}
			}
			mode_tex.text = "平行移動";
			point1.text = "TUL";
			point2.text = "TLL";

			Point_Mover_3D.SetMode (true);


		}else if(Mode == 1){
			// Rotation mode swaps visibility: 9 and 14 are shown, and 11 and 13 hidden.
			for (int i = 0; i < bits.Count; i++) {
				if (bits [i].GetComponent<Move_Vertex> ().num == 14) {
					bits [i].SetActive (true);
				}
				if (bits [i].GetComponent<Move_Vertex> ().num == 10 - 1) {
					bits [i].SetActive (true);
				}

				if (bits [i].GetComponent<Move_Vertex> ().num == 12 - 1) {
					bits [i].SetActive (false);
				}
				if (bits [i].GetComponent<Move_Vertex> ().num == 14 - 1) {
					bits [i].SetActive (false);
				}
			}
			mode_tex.text = "回転移動";
			point1.text = "SN";
			point2.text = "SB";
			Point_Mover_3D.SetMode (false);
		}else if(Mode == 2){
			// View-only mode hides all four handles; the point labels keep their previous text.
			for (int i = 0; i < bits.Count; i++) {
				if (bits [i].GetComponent<Move_Vertex> ().num == 14) {
					bits [i].SetActive (false);
				}
				if (bits [i].GetComponent<Move_Vertex> ().num == 10 - 1) {
					bits [i].SetActive (false);
				}

				if (bits [i].GetComponent<Move_Vertex> ().num == 12 - 1) {
					bits [i].SetActive (false);
				}
				if (bits [i].GetComponent<Move_Vertex> ().num == 14 - 1) {
					bits [i].SetActive (false);
				}
			}
			mode_tex.text = "確認中";
		}
	}

	/// <summary>
	/// Callers pass a vertex index and a world-space delta; only 11 and 13 drag neighbouring rows
	/// and update handles, and other indexes move just their own vertex.
	/// </summary>
	public void SetVertex_PARA(int num, Vector3 vec) {
		if (Mode == 2) {
			return;
		}

		vertexList [num] += vec;
		// Moving row 3 also moves row 2 fully and row 4 by 75%; rows 2 and 4 get z forced to 0,
		// and columns 2 and 3 of rows 2 to 4 are rebuilt at thirds toward RX.
		if (num == 11) {
			vertexList [10] += vec * 1f; //10
			vertexList [12] += vec * 0.75f; //12
			vertexList [10] = new Vector3 (vertexList [10].x, vertexList [10].y, 0);
			vertexList [12] = new Vector3 (vertexList [12].x, vertexList [12].y, 0);
			for (int i = 1; i <= 2; i++) {
				vertexList [10 + 8 * i] = new Vector3 (vertexList [10].x + (RX - vertexList [10].x) * i / 3.0f, vertexList [10].y, 0);
				vertexList [11 + 8 * i] = new Vector3 (vertexList [11].x + (RX - vertexList [11].x) * i / 3.0f, vertexList [11].y, 0);
				vertexList [12 + 8 * i] = new Vector3 (vertexList [12].x + (RX - vertexList [12].x) * i / 3.0f, vertexList [12].y, 0);
			}
			for (int i = 0; i < 3; i++) {
				Move_Vertices [10 + i * 8].Set_Pos (vertexList [10 + i * 8]);
				Move_Vertices [11 + i * 8].Set_Pos (vertexList [11 + i * 8]);
				Move_Vertices [12 + i * 8].Set_Pos (vertexList [12 + i * 8]);
			}
		}
		// Moving row 5 drags row 4 by 75% and rebuilds columns 2 and 3 for rows 4 and 5.
		if (num == 13) {
			vertexList [12] += vec * 0.75f; //12
			vertexList [12] = new Vector3 (vertexList [12].x, vertexList [12].y, 0);
			for (int i = 1; i <= 2; i++) {
				vertexList [13 + 8 * i] = new Vector3 (vertexList [13].x + (RX - vertexList [13].x) * i / 3.0f, vertexList [13].y, 0);
				vertexList [12 + 8 * i] = new Vector3 (vertexList [12].x + (RX - vertexList [12].x) * i / 3.0f, vertexList [12].y, 0);
			}
			for (int i = 0; i < 3; i++) {
				Move_Vertices [13 + i * 8].Set_Pos (vertexList [13 + i * 8]);
				Move_Vertices [12 + i * 8].Set_Pos (vertexList [12 + i * 8]);
			}
		}
	}

	/// <summary>
	/// Rotates by rot degrees about z around a pivot vertex; for example, Quaternion.Euler(0, 0,
	/// 90) turns (1, 0, 0) into (0, 1, 0).
	/// </summary>
	public void SetVertex_SPIN(int num, float rot) {
		if (Mode == 2) {
			return;
		}

		// Pivot 14 (row 6) turns rows 4 and 5 around it, then re-spreads their inner columns.
		if (num == 14) {
			Vector3 len = vertexList [13] - vertexList [14];
			Vector3 temp = Quaternion.Euler (0, 0, rot) * len;
			vertexList [13] = vertexList [14] + temp;

			len = vertexList [12] - vertexList [14];
			temp = Quaternion.Euler (0, 0, rot) * len;
			vertexList [12] = vertexList [14] + temp;

			for (int i = 1; i <= 2; i++) {
				vertexList [12 + 8 * i] = new Vector3 (vertexList [12].x + (RX - vertexList [12].x) * i / 3.0f, vertexList [12].y, 0);
				vertexList [13 + 8 * i] = new Vector3 (vertexList [13].x + (RX - vertexList [13].x) * i / 3.0f, vertexList [13].y, 0);
			}
			for (int i = 0; i < 3; i++) {
				Move_Vertices [12 + i * 8].Set_Pos (vertexList [12 + i * 8]);
				Move_Vertices [13 + i * 8].Set_Pos (vertexList [13 + i * 8]);
			}
		}

		if (num == 9 ) { // SNに当たる左端の位置
			// Rows 2 to 4 turn around vertex 9, and the pivot itself stays put.
			Vector3 len = vertexList [11] - vertexList [9];
			Vector3 temp = Quaternion.Euler (0, 0, rot) * len;
			vertexList [11] = vertexList [9] + temp;

			len = vertexList [12] - vertexList [9];
			temp = Quaternion.Euler (0, 0, rot) * len;
			vertexList [12] = vertexList [9] + temp;
			len = vertexList [10] - vertexList [9];
			temp = Quaternion.Euler (0, 0, rot) * len;
			vertexList [10] = vertexList [9] + temp;

			for (int i = 1; i <= 2; i++) {
				vertexList [11 + 8 * i] = new Vector3 (vertexList [11].x + (RX - vertexList [11].x) * i / 3.0f, vertexList [11].y, 0);
				vertexList [12 + 8 * i] = new Vector3 (vertexList [12].x + (RX - vertexList [12].x) * i / 3.0f, vertexList [12].y, 0);
				vertexList [10 + 8 * i] = new Vector3 (vertexList [10].x + (RX - vertexList [10].x) * i / 3.0f, vertexList [10].y, 0);
			}
			for (int i = 0; i < 3; i++) {
				Move_Vertices [11 + i * 8].Set_Pos (vertexList [11 + i * 8]);
				Move_Vertices [12 + i * 8].Set_Pos (vertexList [12 + i * 8]);
				Move_Vertices [10 + i * 8].Set_Pos (vertexList [10 + i * 8]);
			}
		}
	}
}
