/*
 * Drives a networked player: the owner turns input axes into a new position in an owner-writable
 * network variable, while every copy applies the shared position and name each frame. Jumping adds
 * an upward impulse only when a short downward ray finds ground.
 */
using UnityEngine;
using Unity.Netcode;
using TMPro;

public class PlayerController : NetworkBehaviour
{
    private float speed = 6f;
    private float jumpForce = 10f;

    /// <summary>
    /// FixedString32Bytes holds at most 29 bytes of UTF-8, so a longer name cannot be stored as is.
    /// </summary>
    private NetworkVariable<Unity.Collections.FixedString32Bytes> _name = new NetworkVariable<Unity.Collections.FixedString32Bytes>(writePerm: NetworkVariableWritePermission.Owner);
    private NetworkVariable<Vector3> pos = new NetworkVariable<Vector3>(Vector3.zero, writePerm: NetworkVariableWritePermission.Owner);


    private bool _canJump;

    /// <summary>
    /// Writes the networked name; a string longer than the fixed-size type can hold cannot be
    /// stored as is.
    /// </summary>
    public void SetName(string val)
    {
        _name.Value = val;
    }


    private void Update()
    {
        if (IsOwner)
        {
            Local();
        }
        else
        {
            Remote();
        }
    }

    private void Local()
    {
        float horizontal = Input.GetAxis("Horizontal"), vertical = Input.GetAxis("Vertical");

        // Example: full right input at 60 fps moves 6 * 1/60 = 0.1 units along x in one frame.
        pos.Value = transform.position + new Vector3(horizontal, 0, vertical) * Time.deltaTime * speed;

        HandleJump();

        Sync();
    }

    private void HandleJump()
    {
        // A hit within 1.05 units below the pivot counts as grounded; anything farther blocks the
        // jump.
        _canJump = Physics.Raycast(transform.position, Vector3.down, 1.05f);

        if (_canJump && Input.GetKeyDown(KeyCode.Space))
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        }
    }

    private void Remote()
    {
        Sync();
    }

    /// <summary>
    /// Shared by owner and remote copies, so all show the same name and position.
    /// </summary>
    private void Sync()
    {
        GetComponentInChildren<TextMeshProUGUI>().text = _name.Value.ToString();
        transform.position = pos.Value;
    }
}
