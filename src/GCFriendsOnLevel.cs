/*
 * Places a marker in the level for each friend score once the user is authenticated with
 * MyGameCenterManager. It fetches the friend list, then the friends' score data. In that second
 * callback it creates a friendOnLevel prefab for each distinct score, labels it, and parents a
 * randomly chosen character model under it. Markers and used scores are tracked so that
 * ClearFriendList can destroy them and allow a fresh pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GCFriendsOnLevel : MonoBehaviour 
{
    private GameObject m_friendPrefab;
    private List<GameObject> m_friendsList = new List<GameObject>();
    /// <summary>
    /// Scores that already have a marker; a second friend with the same score gets none, so no two
    /// markers share a distance.
    /// </summary>
    private List<int> m_friendsScores = new List<int>();

    void Awake()
    {
        m_friendPrefab = Resources.Load("prefabs/friendOnLevel") as GameObject;
        SetFriendOnLevel();
    }

    public void SetFriendOnLevel()
    {
        // An unauthenticated user gets no markers and no callbacks are registered.
        if (MyGameCenterManager.Instance.IsUserAuthenticated)
        {
            MyGameCenterManager.Instance.GetMyFriendList(
                success =>
                {
                    MyGameCenterManager.Instance.GetFriendDataList(
                        success2 =>
                        {
                            for (int i = 0, cnt = MyGameCenterManager.Instance.FriendListWithScore.Count; i < cnt; i++)
                            {
                                var myGcFriendData = MyGameCenterManager.Instance.FriendListWithScore[i];
                                // Skips the local player's own entry.
                                if (myGcFriendData.FriendProfile.id == MyGameCenterManager.Instance.UserID)
                                    continue;
                                string friendName = myGcFriendData.FriendProfile.userName;
                                int friendScore = (int)myGcFriendData.FriendScore.value;
                                if (!m_friendsScores.Contains(friendScore))
                                {
                                    m_friendsScores.Add(friendScore);
                                    // The score sets the distance: a score of 100 places the
                                    // marker at z = 144, at x = -3 and height 1.5.
                                    float markerZ = 44 + friendScore;
                                    GameObject friend = Instantiate(m_friendPrefab, new Vector3(-3, 1.5f, markerZ), Quaternion.identity) as GameObject;
                                    SpriteText friendNameText = friend.transform.Find("friend_name").GetComponent<SpriteText>();
                                    friendNameText.Text = friendName;

                                    SpriteText friendScoreText = friend.transform.Find("friend_score").GetComponent<SpriteText>();
                                    friendScoreText.Text = friendScore.ToString();

                                    // Picks from the whole catalogue whether the character is
                                    // owned or not; Range's integer maximum is exclusive.
                                    int randomIdx = UnityEngine.Random.Range(0, CharacterShopManager.Instance.CharacterList.Count);
                                    string charName = CharacterShopManager.Instance.GetCharacterName(randomIdx);

                                    // Loads the model by character name from Resources/Characters,
                                    // then parents it to the marker with a fixed offset, double
                                    // scale and a 150-degree turn.
                                    GameObject character = (GameObject)Instantiate(Resources.Load("Characters/" + charName));
                                    character.transform.parent = friend.transform;
                                    character.transform.localPosition = new Vector3(0f, -0.68f, 0f);
                                    character.transform.localScale = new Vector3(2f, 2f, 2f);
                                    character.transform.rotation = Quaternion.Euler(0, 150, 0);
                                    m_friendsList.Add(friend);
                                }                  
                            }
                        });
                });
        }
    }

    /// <summary>
    /// Resets both lists so a later SetFriendOnLevel can recreate markers for scores seen before.
    /// </summary>
    public void ClearFriendList()
    {
        foreach (var item in m_friendsList)
        {
            Destroy(item);
        }
        m_friendsList.Clear();
        m_friendsScores.Clear();
    }
}
