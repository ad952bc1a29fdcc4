using UnityEngine;

public class Player : MonoBehaviour
{
    #region Player Variables
    public GameObject DeathPanel;
    [SerializeField] int moveSpeed = 4, jumpForce = 400;

    public bool isGrounded;
    public bool isAndroidRight, isAndroidLeft;

    public int horizAxis;

    Rigidbody2D myRig;
    SpriteRenderer mySprite;
    Animator myAnim;


    Vector3 mousePos;
    #endregion

    #region Unity Methods

    private void Start()
    {
        myRig = GetComponent<Rigidbody2D>();
        mySprite = GetComponent<SpriteRenderer>();
        myAnim = GetComponent<Animator>();

        // Resets timeScale on each scene load. Die and the win panels set it to 0, and it carries
        // over between scenes.
        Time.timeScale = 1f;
        
    }

    private void FixedUpdate()
    {
        Move();

        // player moves left and right through the ui manager // since button holding to move thats built in android functionality
    }


    private void OnCollisionEnter2D(Collision2D col) // for killing 
    {
        if (col.gameObject.tag == "Killable") // any object can be tagged as killable then player will die
            Die();
    }

    private void Update()
    {
        GetMousePos();
    }

    #endregion


    #region My Methods

    void GetMousePos()
    {
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
    }

    private void Move() // move left or right using input
    {
        // Right wins when both directions are held.
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow) || isAndroidRight) // done through ui manager
        {
            mySprite.flipX = false; 
            horizAxis = 1;
            myAnim.Play("Walk");

        }
        else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow) || isAndroidLeft) // done through ui manager 
        {
            mySprite.flipX = true;
            horizAxis = -1;
            myAnim.Play("Walk");
        }
        else
        {
            horizAxis = 0;
        }

        // Moves by transform rather than by velocity. At moveSpeed 4 that is 4 units per second.
        transform.Translate(new Vector3(horizAxis, 0, 0) * Time.fixedDeltaTime * moveSpeed);
    } 

    public void Jump()// done through ui manager
    {
        // Jumps only while GroundChecker reports ground contact.
        if (isGrounded)
        {
            myRig.AddForce(new Vector2(0, jumpForce));
        }
    } 

    public void Die()
    {
        DeathPanel.SetActive(true);
        // Disabling this component stops FixedUpdate, so movement input is ignored after death.
        GetComponent<Player>().enabled = false;
        Time.timeScale = 0;
    }

    #endregion 

}
