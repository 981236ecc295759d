// Stand-in for the Anti-Cheat Toolkit's obscured types: plain values, no obscuring.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Reads are never checked here. The Anti-Cheat Toolkit's ObscuredInt compares a hidden copy on
    /// reads and reports a mismatch to its cheating detector.
    /// </summary>
    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredInt
    {
        private int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt obscured)
        {
            return obscured.value;
        }

        // ExchangeParamManager casts straight to ulong, which the int conversion cannot reach.
        public static explicit operator ulong(ObscuredInt obscured)
        {
            return (ulong)obscured.value;
        }

        public static ObscuredInt operator ++(ObscuredInt obscured)
        {
            return obscured.value + 1;
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }

    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredULong
    {
        private ulong value;

        private ObscuredULong(ulong value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredULong(ulong value)
        {
            return new ObscuredULong(value);
        }

        public static implicit operator ulong(ObscuredULong obscured)
        {
            return obscured.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredULong other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }

    [JsonConverter(typeof(ObscuredConverter))]
    public struct ObscuredShort
    {
        private short value;

        private ObscuredShort(short value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredShort(short value)
        {
            return new ObscuredShort(value);
        }

        public static implicit operator short(ObscuredShort obscured)
        {
            return obscured.value;
        }

        public static ObscuredShort operator --(ObscuredShort obscured)
        {
            return (short)(obscured.value - 1);
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredShort other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }

    [JsonConverter(typeof(ObscuredConverter))]
    public class ObscuredString
    {
        private string value;

        private ObscuredString(string value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString obscured)
        {
            return (object)obscured == null ? null : obscured.value;
        }

        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            return (string)a == (string)b;
        }

        public static bool operator !=(ObscuredString a, ObscuredString b)
        {
            return (string)a != (string)b;
        }

        public override string ToString()
        {
            return value;
        }

        public override bool Equals(object obj)
        {
            ObscuredString other = obj as ObscuredString;
            return (object)other != null && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }

    /// <summary>
    /// Writes and reads each obscured type as its plain JSON value.
    /// </summary>
    public class ObscuredConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ObscuredInt) || objectType == typeof(ObscuredULong)
                || objectType == typeof(ObscuredShort) || objectType == typeof(ObscuredString);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is ObscuredInt i)
            {
                writer.WriteValue((int)i);
            }
            else if (value is ObscuredULong u)
            {
                writer.WriteValue((ulong)u);
            }
            else if (value is ObscuredShort s)
            {
                writer.WriteValue((short)s);
            }
            else
            {
                writer.WriteValue((string)(ObscuredString)value);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (objectType == typeof(ObscuredInt))
            {
                return (ObscuredInt)serializer.Deserialize<int>(reader);
            }
            if (objectType == typeof(ObscuredULong))
            {
                return (ObscuredULong)serializer.Deserialize<ulong>(reader);
            }
            if (objectType == typeof(ObscuredShort))
            {
                return (ObscuredShort)serializer.Deserialize<short>(reader);
            }
            return (ObscuredString)serializer.Deserialize<string>(reader);
        }
    }
}
