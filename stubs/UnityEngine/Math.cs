// Stand-in for the Unity engine, not the engine itself: the value types, time, input and debug
// drawing that the game's scripts use.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x_, float y_) {
            x = x_;
            y = y_;
        }
        public static Vector2 one { get { return new Vector2(1, 1); } }

        public static Vector2 operator +(Vector2 a_, Vector2 b_) { return new Vector2(a_.x + b_.x, a_.y + b_.y); }
        public static Vector2 operator -(Vector2 a_, Vector2 b_) { return new Vector2(a_.x - b_.x, a_.y - b_.y); }
        public static Vector2 operator /(Vector2 a_, float d_) { return new Vector2(a_.x / d_, a_.y / d_); }
        public static implicit operator Vector2(Vector3 v_) { return new Vector2(v_.x, v_.y); }
        public static implicit operator Vector3(Vector2 v_) { return new Vector3(v_.x, v_.y, 0); }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x_, float y_, float z_ = 0f) {
            x = x_;
            y = y_;
            z = z_;
        }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a_, Vector3 b_) { return new Vector3(a_.x + b_.x, a_.y + b_.y, a_.z + b_.z); }
        public static Vector3 operator -(Vector3 a_, Vector3 b_) { return new Vector3(a_.x - b_.x, a_.y - b_.y, a_.z - b_.z); }
        public static Vector3 operator *(Vector3 a_, float d_) { return new Vector3(a_.x * d_, a_.y * d_, a_.z * d_); }
        public static Vector3 operator /(Vector3 a_, float d_) { return new Vector3(a_.x / d_, a_.y / d_, a_.z / d_); }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r_, float g_, float b_, float a_ = 1f) {
            r = r_;
            g = g_;
            b = b_;
            a = a_;
        }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
    }

    public struct Ray {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin_, Vector3 direction_) {
            origin = origin_;
            direction = direction_ / direction_.magnitude;
        }
    }

    public struct LayerMask {
        public int value;

        public static implicit operator int(LayerMask mask_) { return mask_.value; }
        public static implicit operator LayerMask(int value_) { return new LayerMask { value = value_ }; }
    }

    /// <summary>
    /// A screen rectangle, from its lower-left corner.
    /// </summary>
    public struct Rect {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x_, float y_, float width_, float height_) {
            x = x_;
            y = y_;
            width = width_;
            height = height_;
        }
        public bool Contains(Vector2 point_) {
            return point_.x >= x && point_.x < x + width && point_.y >= y && point_.y < y + height;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Input {
        /// <summary>
        /// Set by the host, in screen pixels.
        /// </summary>
        public static Vector3 mousePosition;
    }

    public static class Debug {
        /// <summary>
        /// Nothing is drawn here.
        /// </summary>
        public static void DrawRay(Vector3 start_, Vector3 direction_, Color color_) {
        }
    }
}
