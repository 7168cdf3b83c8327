/*
 * Scoreboard for opponent rows. Awake collects the ranking labels under
 * "TL/score_list/ranking_list" and hides everything. EnableObject shows and resets the first count
 * labels and score rows and keeps those rows as the current list. SortCurrentList orders that list
 * by score, highest first, and moves each row to a fixed y slot. m_scoreGroupList must be at least
 * as long as the ranking list, because the two lists are indexed together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScoreManager : MonoBehaviour {
	
	/// <summary>
	/// There are four y slots, so SortCurrentList can place at most four rows; for example, scores
	/// 5, 9 and 7 sort to 9, 7 and 5 at y 0, -1 and -2.
	/// </summary>
	float[] m_posY = {0f, -1f, -2f, -3f};

	public List<GameObject> m_scoreGroupList = new List<GameObject>();
	public List<GameObject> m_rankingList = new List<GameObject>();
	
	List<GameObject> m_currentGroupList = new List<GameObject>();
	public List<GameObject> CurrentGroupList { get { return m_currentGroupList; } }
	
	void Awake() {
		m_rankingList = new List<GameObject>();

		Transform parent = transform.Find("TL/score_list/ranking_list");
		foreach (Transform t in parent) {
			m_rankingList.Add(t.gameObject);
		}
		EnableAll(false);
	}

	/// <summary>
	/// A count of 0 hides every row, and a count at or above the number of ranking labels shows
	/// them all.
	/// </summary>
	public void EnableObject(int count) {
		m_currentGroupList.Clear();
		m_currentGroupList = new List<GameObject>();
		for(int i = 0; i < m_rankingList.Count; ++i) {
			if(i >= count) {
				m_rankingList[i].SetActive(false);
				m_scoreGroupList[i].SetActive(false);
			} else {
				m_rankingList[i].SetActive(true);
				m_scoreGroupList[i].SetActive(true);
				m_currentGroupList.Add(m_scoreGroupList[i]);
				m_scoreGroupList[i].GetComponent<OpponentScoreData>().Reset();
			}
		}
	}

	public void SortCurrentList() {
		// The comparison is reversed (c2 against c1), which puts the highest score first.
		m_currentGroupList.Sort((GameObject c1, GameObject c2) => {
			return c2.GetComponent<OpponentScoreData>().Score.CompareTo(c1.GetComponent<OpponentScoreData>().Score);
		});

		for(int i = 0; i < m_currentGroupList.Count; ++i) {
			Vector3 pos = m_currentGroupList[i].transform.localPosition;
			m_currentGroupList[i].transform.localPosition = new Vector3(pos.x, m_posY[i], pos.z);
		}
	}

	public void EnableAll(bool enable) {
		for(int i = 0; i < m_rankingList.Count; ++i) {
			m_rankingList[i].SetActive(enable);
			m_scoreGroupList[i].SetActive(enable);
		}
	}

	public void EnableCurrentList(bool enable) {
		for(int i = 0; i < m_currentGroupList.Count; ++i) {
			m_rankingList[i].SetActive(enable);
			m_scoreGroupList[i].SetActive(enable);
		}
	}
}
