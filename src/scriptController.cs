/*
 * Moves a snake head forward each physics step, steers it with the horizontal input axis, and
 * wraps it to the opposite edge when it leaves a fixed rectangle on the x and z axes. Every move
 * goes through moveController, which drags the tail segments in Tails along behind the head.
 * Hitting a "food" object adds a tail segment, spawns new food, raises on_eat and adds to the
 * score. Hitting a "snake" object sets gameover, which stops movement and makes OnGUI show the end
 * screen with a menu button and a restart button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Audio;

public class scriptController : MonoBehaviour
{
    public List<Transform> Tails;
    [Range(0, 3)]
    public float bones_distance;
    public GameObject bones;

    [Range(0, 20)]
    public float speed;
    [Range(0, 20)]
    public float rotate;

    private Transform _transform;

    public GameObject food;
    public UnityEvent on_eat;
    public GameObject menu;

    
    private int score;
    public bool gameover;

    public Texture image;

    void Start()
    {
        _transform = GetComponent<Transform>();
    }

    void FixedUpdate()
    {
        // Movement and steering run only while gameover is false, so a collision freezes the snake
        // in place.
        if (gameover == false)
        {
            // Only one wrap is checked per step, with z before x. A head past z 38.45 is placed at
            // z -2.5 and then moved forward from there.
            if (_transform.position.z > 38.45f)
            {
                moveController(new Vector3(_transform.position.x, _transform.position.y, -2.5f) + _transform.forward * speed * Time.deltaTime);
            }
            else if (_transform.position.z < -2.5f)
            {
                moveController(new Vector3(_transform.position.x, _transform.position.y, 38.45f) + _transform.forward * speed * Time.deltaTime);
            }
            else if (_transform.position.x < -19.87662f)
            {
                moveController(new Vector3(21.11915f, _transform.position.y, _transform.position.z) + _transform.forward * speed * Time.deltaTime);
            }
            else if (_transform.position.x > 21.11915f)
            {
                moveController(new Vector3(-19.87662f, _transform.position.y, _transform.position.z) + _transform.forward * speed * Time.deltaTime);

            }
            else moveController(_transform.position + _transform.forward * speed * Time.deltaTime);

            // GetAxis returns -1 to 1, so each step turns the head by at most rotate degrees about
            // the y axis.
            float r = Input.GetAxis("Horizontal") * rotate;

            _transform.Rotate(0, r, 0);
        }

    }

    /// <summary>
    /// Each segment takes the old position of the one ahead of it, passing its own old position
    /// down the chain. The loop stops at the first segment within bones_distance, so the segments
    /// after it stay where they are.
    /// </summary>
    public void moveController(Vector3 newPosition)
    {

        // Squared lengths avoid a square root. With bones_distance 1, a segment 1.5 units away has
        // a sqrMagnitude of 2.25, which is more than 1, so it moves.
        float sqrDistance = bones_distance * bones_distance;
        Vector3 prevDest = _transform.position;
        foreach (Transform t in Tails)
        {
            if ((t.position - prevDest).sqrMagnitude > sqrDistance)
            {
                Vector3 swap = t.position;
                t.position = prevDest;
                prevDest = swap;
            }
            else
            {
                break;
            }
        }
        _transform.position = newPosition;
        
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "food")
        {
            // The new food appears at a random x from -10 to 10 and z from -2 to 37, at height
            // 0.5.
            Vector3 pos = new Vector3(Random.Range(-10f, 10f), .5f, Random.Range(-2f, 37f));

            Destroy(collision.gameObject);
            // The new segment starts far from the play area, so its distance passes the check in
            // moveController once the chain reaches it, and it then snaps into line.
            GameObject bone = Instantiate(bones, new Vector3(999f, 999f, 999f), Quaternion.identity);
            Tails.Add(bone.transform);
            Instantiate(food, pos, Quaternion.identity);

            on_eat.Invoke();
            score += 1;
        }
        if (collision.gameObject.tag == "snake")
        {
            Debug.Log("ad");
            gameover = true;              
        }
    }

    void OnGUI()
    {

        // GUI.skin is shared, so its font sizes and colours are set again on every OnGUI call.
        GUI.skin.box.alignment = TextAnchor.MiddleCenter;
        GUI.skin.box.normal.textColor = new Color(0.83f, 0.83f, 0.83f);

        int width = 110;
        int height = 35;

        if (gameover == false)
        {
            GUI.skin.box.fontSize = 20;

            GUI.Box(new Rect(10, 10, width, height), "score - " + score);
        }
        else {

            GUI.skin.box.fontSize = 70;
            GUI.skin.button.fontSize = 20;

            // The 600-wide box is centred horizontally. On a 1920×1080 screen it sits at x 660, y
            // 365.
            GUI.Box(new Rect((((Screen.width / 2) - (300))), ((Screen.height / 2) - (300 / 2)) - 25, 600, 350), "score - " + score + "\nyou loze");
            if (GUI.Button(new Rect((((Screen.width / 2) - (300)) + 10), (((Screen.height / 2) - (300 / 2)) - 25) + 10, 60, 60), image, new GUIStyle()))
            {
                Debug.Log("click");
                menu.SetActive(true);
                gameObject.SetActive(false);
            }
            if (GUI.Button(new Rect(((Screen.width / 2) - (250/2)), Screen.height / 2 + ((300 / 2) + 50), 250, 50), "Play Again"))
            {
                gameover = false;
                score = 0;

                // Removing an item shifts the later items down by one, so i is decremented to
                // check the same index again.
                for (var i = 0; i < Tails.Count; i++)
                {
                    if (Tails[i].gameObject.tag == "snake")
                    {
                        Destroy(Tails[i].gameObject);
                        Tails.Remove(Tails[i]);
                        i--;
                    }
                }

            }
        }

        
    }

}
