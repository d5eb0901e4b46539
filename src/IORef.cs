/*
 * Refers to an item by id plus value, where value is durability for equipables and infinity
 * otherwise. Equality, hashing and ordering all use both fields.
 */
using System;

[Serializable]
public class IORef : System.IComparable {
    public int id;
    public float value = float.PositiveInfinity;
    public string data = string.Empty;

    public IORef() {
        id = 0;
        value = float.PositiveInfinity;
    }

    public IORef(int id) {
        this.id = id;
        value = float.PositiveInfinity;
    }

    public IORef(InteractableObject io) {
        id = io.ID;
        // Non-equipables get infinity, so any two such refs with the same id are equal.
        value = io.is_equipable ? io.equipable_info.durability : float.PositiveInfinity;
    }

    /// <summary>
    /// Returns true when the ids match.
    /// </summary>
    public bool Similar(IORef ior2) {
        // Unlike ==, this ignores value.
        return id == ior2.id;
    }

    public static bool operator ==(IORef ior1, IORef ior2) {
        if (ior1.id != ior2.id) return false;
        if (ior1.value != ior2.value) return false;
        return true;
    }

    public static bool operator !=(IORef ior1, IORef ior2) {
        if (ior1.id != ior2.id) return true;
        if (ior1.value != ior2.value) return true;
        return false;
    }

    /// <summary>
    /// Agrees with ==, so List.Contains and List.Remove find an equal reference.
    /// </summary>
    public override bool Equals(object obj) {
        IORef ior = obj as IORef;
        if ((object)ior == null) return false;
        return id == ior.id && value == ior.value;
    }

    public override int GetHashCode() {
        // The hash combines both fields, so refs that are equal also hash alike.
        return id.GetHashCode() ^ value.GetHashCode();
    }

    public static implicit operator int(IORef ior) {
        // The implicit conversion lets an IORef be used wherever an int id is expected.
        return ior.id;
    }

    public int CompareTo(object obj) {
        if (obj == null)
            return 1;

        IORef ior = obj as IORef;
        // Refs are ordered by id, then by value. For example (5, 10) comes before (5, Infinity),
        // which comes before (6, 1).
        if (ior.id > id)
            return -1;

        if (ior.id < id)
            return 1;

        if (ior.value > value)
            return -1;

        if (ior.value < value)
            return 1;

        return 0;
    }
}
