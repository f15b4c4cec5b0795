// Stand-in for Anti-Cheat Toolkit's ObscuredInt, ObscuredString and ObscuredBool (CodeStage.AntiCheat.ObscuredTypes):
// the value is held XOR-ed with a key of its own and converts implicitly both ways to int, string and bool.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class ObscuredKeys
    {
        private static int seed = 0x2F6A1D;

        public static int Next()
        {
            seed = unchecked(seed * 1103515245 + 12345);
            return seed;
        }
    }

    /// <summary>
    /// This struct has no ToString override, so "score: " + value prints the type's name.
    /// Anti-Cheat Toolkit's ObscuredInt prints the number instead, and ObscuredBool below behaves
    /// the same way.
    /// </summary>
    public struct ObscuredInt
    {
        private readonly int key;
        private readonly int hidden;

        private ObscuredInt(int value)
        {
            key = ObscuredKeys.Next();
            hidden = value ^ key;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hidden ^ value.key;
        }
    }

    public struct ObscuredBool
    {
        private readonly int key;
        private readonly int hidden;

        private ObscuredBool(bool value)
        {
            key = ObscuredKeys.Next();
            hidden = (value ? 1 : 0) ^ key;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return (value.hidden ^ value.key) == 1;
        }
    }

    public sealed class ObscuredString
    {
        private readonly char key;
        private readonly char[] hidden;

        private ObscuredString(string value)
        {
            key = (char)(ObscuredKeys.Next() & 0xFFFF);
            hidden = value.ToCharArray();
            for (int i = 0; i < hidden.Length; i++)
            {
                hidden[i] ^= key;
            }
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return value == null ? null : value.ToString();
        }

        public override string ToString()
        {
            char[] chars = (char[])hidden.Clone();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] ^= key;
            }
            return new string(chars);
        }
    }
}
