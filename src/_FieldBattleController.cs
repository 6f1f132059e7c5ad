/*
 * Puts the player's first minion on the battlefield at scene start. It takes a freshly spawned
 * level 1 card from _FieldDrawController, moves it onto the Addon anchor, marks it as on the
 * battlefield, and plays its voice along with a camera shake.
 */
using UnityEngine;

public class _FieldBattleController : MonoBehaviour
{
    private void Start()
    {
        _GetFirstMinion();
    }
    
    public void _GetFirstMinion()
    {
        _FieldDrawController _cardMinionCloneManager = FindObjectOfType<_FieldDrawController>();
        Transform _drawnMinion = _cardMinionCloneManager._GetFirstMinion();
        Transform _fieldBattleAddonParentReference = transform.Find("Addon");

        _drawnMinion.transform.position = _fieldBattleAddonParentReference.transform.position;
        _drawnMinion.transform.SetParent(_fieldBattleAddonParentReference.transform);
        _drawnMinion.GetComponent<Canvas>().overrideSorting = true;
        
        // Vfx
        Camera.main.transform.GetComponent<Animator>().SetTrigger("CameraShake");
        _CardMinionController _cardMinionController = _drawnMinion.GetComponent<_CardMinionController>();
        _cardMinionController._CurrentField = _EField.Battlefield;
        _cardMinionController._PlayMinionVoice();
    }
}
