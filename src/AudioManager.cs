/*
 * Holds the game's sound clips in public fields and exposes the last awakened instance through
 * instance; GameScene.Core fills every AudioClip field by reflection, naming each clip after its
 * field.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioClip new_item_sound_clip;
    public AudioClip bomb_collection_sound_clip;
    public AudioClip bomb_place_sound_clip;
    public AudioClip bomb_blow_sound_clip;
    public AudioClip sword_attack_sound_clip;
    public AudioClip sword_special_sound_clip;
    public AudioClip enemy_damage_sound_clip;
    public AudioClip enemy_die_sound_clip;
    public AudioClip found_secret_sound_clip;
    public AudioClip wallmaster_cry_sound_clip;

    void Awake()
    {
        instance = this;
    }
}
