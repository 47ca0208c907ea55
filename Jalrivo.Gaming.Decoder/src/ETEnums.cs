/*
 * Positional enumerations that name the raw event and entity-type numbers found in Entity and
 * PlayerState fields. Every value comes from declaration order alone.
 */
using System.Text;

namespace Jalrivo.Gaming.Decoder
{
    #region Enumerations

    /// <summary>
    /// Values count from EV_NONE = 0; for example, EV_OBITUARY is 70 and EV_POPUP is 115. Adding,
    /// removing or moving a member renumbers everything after it, and recorded event numbers would
    /// then name the wrong event.
    /// </summary>
    public enum ET_EventType
    {
        EV_NONE,
        EV_FOOTSTEP,
        EV_FOOTSTEP_METAL,
        EV_FOOTSTEP_WOOD,
        EV_FOOTSTEP_GRASS,
        EV_FOOTSTEP_GRAVEL,
        EV_FOOTSTEP_ROOF,
        EV_FOOTSTEP_SNOW,
        EV_FOOTSTEP_CARPET,
        EV_FOOTSPLASH,
        EV_FOOTWADE,
        EV_SWIM,
        EV_STEP_4,
        EV_STEP_8,
        EV_STEP_12,
        EV_STEP_16,
        EV_FALL_SHORT,
        EV_FALL_MEDIUM,
        EV_FALL_FAR,
        EV_FALL_NDIE,
        EV_FALL_DMG_10,
        EV_FALL_DMG_15,
        EV_FALL_DMG_25,
        EV_FALL_DMG_50,
        EV_JUMP,
        EV_WATER_TOUCH, // foot touches
        EV_WATER_LEAVE, // foot leaves
        EV_WATER_UNDER, // head touches
        EV_WATER_CLEAR, // head leaves

        EV_ITEM_PICKUP, // normal item pickups are predictable
        EV_ITEM_PICKUP_QUIET,
        EV_GLOBAL_ITEM_PICKUP, // powerup / team sounds are broadcast to everyone
        EV_NOAMMO,
        EV_WEAPONSWITCHED,
        EV_EMPTYCLIP,
        EV_FILL_CLIP,

        EV_MG42_FIXED,

        EV_WEAP_OVERHEAT,

        EV_CHANGE_WEAPON,
        EV_CHANGE_WEAPON_2,
        EV_FIRE_WEAPON,
        EV_FIRE_WEAPONB,
        EV_FIRE_WEAPON_LASTSHOT,
        EV_NOFIRE_UNDERWATER,
        EV_FIRE_WEAPON_MG42,

        EV_FIRE_WEAPON_MOUNTEDMG42,

        EV_ITEM_RESPAWN,
        EV_ITEM_POP,
        EV_PLAYER_TELEPORT_IN,
        EV_PLAYER_TELEPORT_OUT,

        EV_GRENADE_BOUNCE,

        EV_GENERAL_SOUND,
        EV_GENERAL_SOUND_VOLUME,
        EV_GLOBAL_SOUND, // no attenuation
        EV_GLOBAL_CLIENT_SOUND, // on the client only
        EV_GLOBAL_TEAM_SOUND, // sound played for a team only			
        EV_FX_SOUND,

        EV_BULLET_HIT_FLESH,
        EV_BULLET_HIT_WALL,

        EV_MISSILE_HIT,
        EV_MISSILE_MISS,

        EV_RAILTRAIL,
        EV_VENOM,

        EV_BULLET, // otEntityNum is the shooter

        EV_LOSE_HAT,

        EV_PAIN,
        EV_CROUCH_PAIN,
        EV_DEATH1,
        EV_DEATH2,
        EV_DEATH3,
        EV_OBITUARY,

        EV_STOPSTREAMINGSOUND,

        EV_POWERUP_QUAD,
        EV_POWERUP_BATTLESUIT,
        EV_POWERUP_REGEN,

        EV_GIB_PLAYER,

        EV_DEBUG_LINE,
        EV_STOPLOOPINGSOUND, // eventParm will be the soundIndex		

        EV_TAUNT,

        EV_SMOKE,
        EV_SPARKS,
        EV_SPARKS_ELECTRIC,

        EV_EXPLODE,
        EV_RUBBLE,

        EV_EFFECT,

        EV_MORTAREFX, // runs pfx/dlight, plays explosion + writes mark to map

        EV_SPINUP,

        EV_SNOW_ON,
        EV_SNOW_OFF,

        EV_MISSILE_MISS_SMALL,
        EV_MISSILE_MISS_LARGE,

        EV_MORTAR_IMPACT,
        EV_MORTAR_MISS,

        EV_SPIT_HIT,
        EV_SPIT_MISS,

        EV_SHARD, // bullet hitting glass which shatters

        EV_JUNK,

        EV_EMITTER, // runs an emitter - its shader and emitter info report in the map's emitters lump

        EV_OILPARTICLES, // oil particle test
        EV_OILSLICK,
        EV_OILSLICKREMOVE,

        EV_MG42EFX, // sparks for MG42

        EV_FLAKGUN1,
        EV_FLAKGUN2,
        EV_FLAKGUN3,
        EV_FLAKGUN4,

        EV_EXERT1,
        EV_EXERT2,
        EV_EXERT3,

        EV_SNOWFLURRY,
        EV_CONCUSSIVE,

        EV_DUST,

        EV_RUMBLE_EFX,

        EV_GUNSPARKS,

        EV_FLAMETHROWER_EFFECT,

        /// <summary>
        /// EV_POPUP is 115 and EV_POPUPMESSAGE is 126; both depend only on the members declared
        /// before them.
        /// </summary>
        EV_POPUP,

        EV_POPUPBOOK,
        EV_GIVEPAGE,
        EV_MG42BULLET_HIT_FLESH,
        EV_MG42BULLET_HIT_WALL,

        EV_SHAKE,
        EV_DISGUISE_SOUND,
        EV_BUILDDECAYED_SOUND,
        EV_FIRE_WEAPON_AAGUN,
        EV_DEBRIS,
        EV_ALERT_SPEAKER,

        EV_POPUPMESSAGE,
        EV_ARTYMESSAGE,
        EV_AIRSTRIKEMESSAGE,

        EV_MEDIC_CALL,

        /// <summary>
        /// EV_MAX_EVENTS is 130, one past EV_MEDIC_CALL (129), so it equals the number of real
        /// events and can bound an array or loop over them.
        /// </summary>
        EV_MAX_EVENTS
    };

    /// <summary>
    /// The first eleven members, ET_GENERAL through ET_INVISIBLE (0 to 10), match Q3_EntityTypes;
    /// the two enums diverge from 11 onward. A raw eType therefore has to be read with the enum for
    /// the right game.
    /// </summary>
    public enum ET_EntityTypes
    {
        ET_GENERAL,
        ET_PLAYER,
        ET_ITEM,
        ET_MISSILE,
        ET_MOVER,
        ET_BEAM,
        ET_PORTAL,
        ET_SPEAKER,
        ET_PUSH_TRIGGER,
        ET_TELEPORT_TRIGGER,
        ET_INVISIBLE,
        ET_CONCUSSIVE_TRIGGER,
        ET_OID_TRIGGER,
        ET_EXPLOSIVE_INDICATOR,
        ET_EXPLOSIVE,
        ET_EF_SPOTLIGHT,
        ET_ALARMBOX,
        ET_CORONA,
        ET_TRAP,
        ET_GAMEMODEL,
        ET_FOOTLOCKER,
        ET_FLAMEBARREL,
        ET_FP_PARTS,
        ET_FIRE_COLUMN,
        ET_FIRE_COLUMN_SMOKE,
        ET_RAMJET,
        ET_FLAMETHROWER_CHUNK,
        ET_EXPLO_PART,
        ET_PROP,
        ET_AI_EFFECT,

        ET_CAMERA,

        ET_MOVERSCALED,
        ET_CONSTRUCTIBLE_INDICATOR,
        ET_CONSTRUCTIBLE,
        ET_CONSTRUCTIBLE_MARKER,
        ET_BOMB,
        ET_WAYPOINT,
        ET_BEAM_2,
        ET_TANK_INDICATOR,
        ET_TANK_INDICATOR_DEAD,
        ET_BOTGOAL_INDICATOR,
        /// <summary>
        /// ET_CORPSE is 41.
        /// </summary>
        ET_CORPSE,
        ET_SMOKER,
        ET_TEMPHEAD,
        ET_MG42_BARREL,
        ET_TEMPLEGS,
        ET_TRIGGER_MULTIPLE,
        ET_TRIGGER_FLAGONLY,
        ET_TRIGGER_FLAGONLY_MULTIPLE,
        ET_GAMEMANAGER,
        ET_AAGUN,
        ET_CABINET_H,
        ET_CABINET_A,
        ET_HEALER,
        ET_SUPPLIER,
        ET_LANDMINE_HINT,
        ET_ATTRACTOR_HINT,
        ET_SNIPER_HINT,
        ET_LANDMINESPOT_HINT,
        ET_COMMANDMAP_MARKER,
        ET_WOLF_OBJECTIVE,
        /// <summary>
        /// ET_EVENTS is 61 here. By the rule beside it, an EV_OBITUARY (70) event entity carries
        /// eType 61 + 70 = 131.
        /// </summary>
        ET_EVENTS // any of the EV_* events can be added freestanding by setting eType to ET_EVENTS + eventNum
    };
    #endregion
}
