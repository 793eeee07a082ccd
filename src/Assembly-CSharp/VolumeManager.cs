/*
 * Holds volume levels set in the Inspector, grouped into nested serializable classes for
 * characters, doors and objects. Unity's editor calls OnDrawGizmos when it draws gizmos, and that
 * call clamps each group's levels into the range 0 to 1 by forwarding to the group's own
 * OnDrawGizmos, so the clamp runs only in the editor. Randomize gives one footstep or run level a
 * fresh value from the matching min/max pair in RandomSounds, so each step can sound different.
 * Guards and civilians share the GuardVolumes layout in two separate instances.
 */
using UnityEngine;

public class VolumeManager : MonoBehaviour
{
    /// <summary>
    /// Volume levels for guard sounds; the same type also backs civilVolumes. Every level starts at
    /// 1, full volume.
    /// </summary>
    [System.Serializable]
    public class GuardVolumes {
        public float listen1 = 1f;
        public float listen2 = 1f;
        public float die = 1f;
        public float attack = 1f;
        public float run = 1f;
        public float walkOnWater = 1f;
        public float walk = 1f;
        public float talk = 1f;

        /// <summary>
        /// Not a Unity message here, since this class is not a component; it runs only when
        /// VolumeManager.OnDrawGizmos forwards to it. Values above 1 become 1 and negatives become
        /// 0, so 1.3 becomes 1 and -0.2 becomes 0, while values already in range are kept.
        /// </summary>
        public void OnDrawGizmos()
        {

            if (listen1 > 1)
            {
                listen1 = 1f;
            }

            if (listen2 > 1)
            {
                listen2 = 1f;
            }

            if (die > 1)
            {
                die = 1f;
            }

            if (attack > 1)
            {
                attack = 1f;
            }

            if (run > 1)
            {
                run = 1f;
            }

            if (walkOnWater > 1)
            {
                walkOnWater = 1f;
            }

            if (walk > 1)
            {
                walk = 1f;
            }

            if (talk > 1)
            {
                talk = 1f;
            }



            // The lower bound is checked after the upper one; a value can exceed at most one
            // bound, so the order does not change the result.
            if (listen1 < 0)
            {
                listen1 = 0f;
            }

            if (listen2 < 0)
            {
                listen2 = 0f;
            }

            if (die < 0)
            {
                die = 0f;
            }

            if (attack < 0)
            {
                attack = 0f;
            }

            if (run < 0)
            {
                run = 0f;
            }

            if (walkOnWater < 0)
            {
                walkOnWater = 0f;
            }

            if (walk < 0)
            {
                walk = 0f;
            }

            if (talk < 0)
            {
                talk = 0f;
            }
        }
    }
    /// <summary>
    /// Four door sound levels, each clamped into 0 to 1 by the same pattern as GuardVolumes.
    /// </summary>
    [System.Serializable]
    public class DoorVolumes {
        public float abrindo = 1f;
        public float fechando = 1f;
        public float openingLock = 1f;
        public float locked = 1f;

        public void OnDrawGizmos ()
        {

            if (abrindo > 1)
            {
                abrindo = 1f;
            }

            if (fechando > 1)
            {
                fechando = 1f;
            }

            if (openingLock > 1)
            {
                openingLock = 1f;
            }

            if (locked > 1)
            {
                locked = 1f;
            }



            if (abrindo < 0)
            {
                abrindo = 0f;
            }

            if (fechando < 0)
            {
                fechando = 0f;
            }

            if (openingLock < 0)
            {
                openingLock = 0f;
            }

            if (locked < 0)
            {
                locked = 0f;
            }
        }
    }
    /// <summary>
    /// Levels for object and trap sounds; the one instance is trapVolumes.
    /// </summary>
    [System.Serializable]
    public class ObjectsVolumes {
        public float spikes = 1f;
        public float seteiraShoot = 1f;
        public float seteiraRearm = 1f;
        public float pressurePlatePress = 1f;
        public float pressurePlateRelease = 1f;
        public float fumacaAtivo = 1f;
        public float fumacaDesligando = 1f;
        public float keyGot = 1f;
        public float keyDrop = 1f;
        public float kiwiGot = 1f;
        public float kiwiDrop = 1f;
        public float alavanca = 1f;
        public float gateOpen = 1f;
        public float teleportLoop = 1f;
        public float teleportTrigger = 1f;
        public float poisonCharger = 1f;
        public float puzzleDialSelect = 1f;
        public float puzzleDialRotate = 1f;
        public float puzzleDialCorrect = 1f;
        public float puzzleDialSolved = 1f;


        /// <summary>
        /// The upper bound of 1 is applied to thirteen fields; kiwiGot, kiwiDrop, poisonCharger and
        /// the four puzzleDial levels are only raised to 0 when negative, so a kiwiGot of 1.5 stays
        /// 1.5.
        /// </summary>
        public void OnDrawGizmos()
        {

            if (spikes > 1)
            {
                spikes = 1f;
            }

            if (seteiraShoot > 1)
            {
                seteiraShoot = 1f;
            }

            if (seteiraRearm > 1)
            {
                seteiraRearm = 1f;
            }

            if (pressurePlatePress > 1)
            {
                pressurePlatePress = 1f;
            }

            if (pressurePlateRelease > 1)
            {
                pressurePlateRelease = 1f;
            }

            if (fumacaAtivo > 1)
            {
                fumacaAtivo = 1f;
            }

            if (fumacaDesligando > 1)
            {
                fumacaDesligando = 1f;
            }

            if (keyGot > 1)
            {
                keyGot = 1f;
            }

            if (keyDrop > 1)
            {
                keyDrop = 1f;
            }

            if (alavanca > 1)
            {
                alavanca = 1f;
            }

            if (gateOpen > 1)
            {
                gateOpen = 1f;
            }

            if (teleportLoop > 1)
            {
                teleportLoop = 1f;
            }

            if (teleportTrigger > 1)
            {
                teleportTrigger = 1f;
            }



            // All twenty fields of this group get the lower bound of 0.
            if (spikes < 0)
            {
                spikes = 0f;
            }

            if (seteiraShoot < 0)
            {
                seteiraShoot = 0f;
            }

            if (seteiraRearm < 0)
            {
                seteiraRearm = 0f;
            }

            if (pressurePlatePress < 0)
            {
                pressurePlatePress = 0f;
            }

            if (pressurePlateRelease < 0)
            {
                pressurePlateRelease = 0f;
            }

            if (fumacaAtivo < 0)
            {
                fumacaAtivo = 0f;
            }

            if (fumacaDesligando < 0)
            {
                fumacaDesligando = 0f;
            }

            if (keyGot < 0)
            {
                keyGot = 0f;
            }

            if (keyDrop < 0)
            {
                keyDrop = 0f;
            }

            if (kiwiGot < 0)
            {
                kiwiGot = 0f;
            }

            if (kiwiDrop < 0)
            {
                kiwiDrop = 0f;
            }

            if (alavanca < 0)
            {
                alavanca = 0f;
            }

            if (gateOpen < 0)
            {
                gateOpen = 0f;
            }

            if (teleportLoop < 0)
            {
                teleportLoop = 0f;
            }

            if (teleportTrigger < 0)
            {
                teleportTrigger = 0f;
            }

            if (poisonCharger < 0)
            {
                poisonCharger = 0f;
            }

            if (puzzleDialCorrect < 0)
            {
                puzzleDialCorrect = 0f;
            }

            if (puzzleDialRotate < 0)
            {
                puzzleDialRotate = 0f;
            }

            if (puzzleDialSelect < 0)
            {
                puzzleDialSelect = 0f;
            }

            if (puzzleDialSolved < 0)
            {
                puzzleDialSolved = 0f;
            }
        }
    }
    /// <summary>
    /// Sound levels held in kratVolumes; arrancada starts at 0.05 rather than 1.
    /// </summary>
    [System.Serializable]
    public class KratVolumes {
        public float tear = 1f;
        public float codec = 1f;
        public float passoNormal = 1f;
        public float passoAgua = 1f;
        public float passoNeve = 1f;
        public float sujeira = 1f;
        public float arrancada = 0.05f;
        public float summoned = 1f;
        public float castleChanging = 1f;
        public ChoronSounds choronSounds;
        

        /// <summary>
        /// Clamps seven of the nine floats into 0 to 1; summoned, castleChanging and the
        /// choronSounds arrays are left as set.
        /// </summary>
        public void OnDrawGizmos()
        {

            if (tear > 1)
            {
                tear = 1f;
            }

            if (codec > 1)
            {
                codec = 1f;
            }

            if (passoNormal > 1)
            {
                passoNormal = 1f;
            }

            if (passoAgua > 1)
            {
                passoAgua = 1f;
            }

            if (passoNeve > 1)
            {
                passoNeve = 1f;
            }

            if (sujeira > 1)
            {
                sujeira = 1f;
            }

            if (arrancada > 1)
            {
                arrancada = 1f;
            }

            if (tear < 0)
            {
                tear = 0f;
            }

            if (codec < 0)
            {
                codec = 0f;
            }

            if (passoNormal < 0)
            {
                passoNormal = 0f;
            }

            if (passoAgua < 0)
            {
                passoAgua = 0f;
            }

            if (passoNeve < 0)
            {
                passoNeve = 0f;
            }

            if (sujeira < 0)
            {
                sujeira = 0f;
            }

            if (arrancada < 0)
            {
                arrancada = 0f;
            }
        }

        /// <summary>
        /// Two float arrays set in the Inspector; nothing here checks their lengths or clamps their
        /// values.
        /// </summary>
        [System.Serializable]
        public class ChoronSounds {
            public float[] finalVolumes;
            public float[] residualVolumes;
        }
    }
    /// <summary>
    /// Levels held in sahirVolumes.
    /// </summary>
    [System.Serializable]
    public class SahirVolumes
    {
        public float teleportSound = 1f;
        public float talk = 1f;
        public float alahamTalk = 1f;


        /// <summary>
        /// teleportSound and talk are clamped into 0 to 1; alahamTalk is left as set.
        /// </summary>
        public void OnDrawGizmos()
        {

            if (teleportSound > 1)
            {
                teleportSound = 1f;
            }

            if (talk > 1)
            {
                talk = 1f;
            }


            if (teleportSound < 0)
            {
                teleportSound = 0f;
            }

            if (talk < 0)
            {
                talk = 0f;
            }
        }
    }
    /// <summary>
    /// Min/max pairs that Randomize draws from. The defaults of 0.5 and 1 keep each drawn level
    /// inside the 0 to 1 range the clamps use, and OnDrawGizmos does not clamp these pairs.
    /// </summary>
    [System.Serializable]
    public class RandomSounds {
        public float kratWalkMin = 0.5f;
        public float kratWalkMax = 1f;
        public float kratWaterWalkMin = 0.5f;
        public float kratWaterWalkMax = 1f;
        public float kratSnowWalkMin = 0.5f;
        public float kratSnowWalkMax = 1f;

        public float guardRunMin = 0.5f;
        public float guardRunMax = 1f;
        public float guardWalkMin = 0.5f;
        public float guardWalkMax = 1f;
        public float guardWaterWalkMin = 0.5f;
        public float guardWaterWalkMax = 1f;

        public float civilWalkMin = 0.5f;
        public float civilWalkMax = 1f;
        public float civilRunMin = 0.5f;
        public float civilRunMax = 1f;
        public float civilWaterWalkMin = 0.5f;
        public float civilWaterWalkMax = 1f;
    }

    /// <summary>
    /// One member per randomizable step sound; Randomize maps each to a single level field.
    /// </summary>
    public enum SoundNames {
        kratNormalStep,
        kratSnowStep,
        kratWaterStep,
        guardNormalStep,
        guardWaterStep,
        guardRunStep,
        civilNormalStep,
        civilWaterStep,
        civilRunStep
    }

    /// <summary>
    /// guardVolumes and civilVolumes are separate instances of one type, so Randomize can change a
    /// guard level without touching a civilian one.
    /// </summary>
    public GuardVolumes guardVolumes;
    public GuardVolumes civilVolumes;
    public DoorVolumes doorVolumes;
    public ObjectsVolumes trapVolumes;
    public KratVolumes kratVolumes;
    public SahirVolumes sahirVolumes;
    public RandomSounds randomSounds;

    /// <summary>
    /// Runs in the editor when gizmos are drawn, clamping every group except randomSounds.
    /// </summary>
    void OnDrawGizmos ( ) {
        guardVolumes.OnDrawGizmos();
        civilVolumes.OnDrawGizmos();
        doorVolumes.OnDrawGizmos();
        trapVolumes.OnDrawGizmos();
        kratVolumes.OnDrawGizmos();
        sahirVolumes.OnDrawGizmos();
    }

    /// <summary>
    /// Each of the nine SoundNames members has a case that overwrites one level with
    /// Random.Range(min, max), whose float overload can return either end. With the defaults,
    /// guardRunStep sets guardVolumes.run to a value from 0.5 to 1. Later reads of that field get
    /// the new level until the next call for the same name.
    /// </summary>
    public void Randomize (SoundNames name)
    {
        switch (name)
        {
            case SoundNames.civilNormalStep:
                civilVolumes.walk = Random.Range(randomSounds.civilWalkMin, randomSounds.civilWalkMax);
                break;
            case SoundNames.civilWaterStep:
                civilVolumes.walkOnWater = Random.Range(randomSounds.civilWaterWalkMin, randomSounds.civilWaterWalkMax);
                break;
            case SoundNames.guardNormalStep:
                guardVolumes.walk = Random.Range(randomSounds.guardWalkMin, randomSounds.guardWalkMax);
                break;
            case SoundNames.guardWaterStep:
                guardVolumes.walkOnWater = Random.Range(randomSounds.guardWaterWalkMin, randomSounds.guardWaterWalkMax);
                break;
            case SoundNames.kratNormalStep:
                kratVolumes.passoNormal = Random.Range(randomSounds.kratWalkMin, randomSounds.kratWalkMax);
                break;
            case SoundNames.kratWaterStep:
                kratVolumes.passoAgua = Random.Range(randomSounds.kratWaterWalkMin, randomSounds.kratWaterWalkMax);
                break;
            case SoundNames.kratSnowStep:
                // The three Krat cases write the walk, water and snow pairs into passoNormal,
                // passoAgua and passoNeve respectively.
                kratVolumes.passoNeve = Random.Range(randomSounds.kratSnowWalkMin, randomSounds.kratSnowWalkMax);
                break;
            case SoundNames.civilRunStep:
                civilVolumes.run = Random.Range(randomSounds.civilRunMin, randomSounds.civilRunMax);
                break;
            case SoundNames.guardRunStep:
                guardVolumes.run = Random.Range(randomSounds.guardRunMin, randomSounds.guardRunMax);
                break;
        }
    }
}
