// Stand-in for System.Windows.Input: key, mouse, touch and gesture events as the shell raises them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Input
{
    public enum Key
    {
        None = 0, Back = 1, Tab = 2, Enter = 3, Shift = 4, Ctrl = 5, Alt = 6, CapsLock = 7, Escape = 8, Space = 9,
        PageUp = 10, PageDown = 11, End = 12, Home = 13, Left = 14, Up = 15, Right = 16, Down = 17, Insert = 18, Delete = 19,
        D0 = 20, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 30, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1 = 56, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        NumPad0 = 68, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        Multiply = 78, Add = 79, Subtract = 80, Decimal = 81, Divide = 82, LeftAlt = 83, VolumeUp = 84, VolumeDown = 85, Unknown = 255
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public KeyEventArgs(int platformKeyCode)
        {
            PlatformKeyCode = platformKeyCode;
            Key = KeyOf(platformKeyCode);
        }

        public Key Key { get; private set; }
        public int PlatformKeyCode { get; private set; }
        public bool Handled { get; set; }

        /// <summary>The Key of a Windows virtual-key code.</summary>
        static Key KeyOf(int vk)
        {
            // Only these ranges and the codes in the switch map to keys; CapsLock, PageUp,
            // PageDown, End, Home, Insert and the numpad operators come out as Key.Unknown in this
            // stub, whereas the platform reports them as their own Key values.
            if (vk >= 0x30 && vk <= 0x39) return Key.D0 + (vk - 0x30);
            if (vk >= 0x41 && vk <= 0x5A) return Key.A + (vk - 0x41);
            if (vk >= 0x60 && vk <= 0x69) return Key.NumPad0 + (vk - 0x60);
            if (vk >= 0x70 && vk <= 0x7B) return Key.F1 + (vk - 0x70);
            switch (vk)
            {
                case 0x08: return Key.Back;
                case 0x09: return Key.Tab;
                case 0x0D: return Key.Enter;
                case 0x10: return Key.Shift;
                case 0x11: return Key.Ctrl;
                case 0x12: return Key.Alt;
                case 0x1B: return Key.Escape;
                case 0x20: return Key.Space;
                case 0x25: return Key.Left;
                case 0x26: return Key.Up;
                case 0x27: return Key.Right;
                case 0x28: return Key.Down;
                case 0x2E: return Key.Delete;
                default: return Key.Unknown;
            }
        }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        internal Point Position;
        public MouseEventArgs(Point position) { Position = position; }
        /// <summary>
        /// The relativeTo element is ignored and the raw position comes back, unlike the platform,
        /// which gives the position relative to that element.
        /// </summary>
        public Point GetPosition(UIElement relativeTo) { return Position; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(Point position) : base(position) { }
        public bool Handled { get; set; }
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class GestureEventArgs : RoutedEventArgs
    {
        internal Point Position;
        public bool Handled { get; set; }
        public Point GetPosition(UIElement relativeTo) { return Position; }
    }

    public enum TouchAction { Down = 1, Move = 2, Up = 3 }

    public sealed class TouchDevice
    {
        public int Id { get; internal set; }
        public UIElement DirectlyOver { get; internal set; }
    }

    public sealed class TouchPoint
    {
        public TouchPoint(int id, Point position, TouchAction action, UIElement over)
        {
            TouchDevice = new TouchDevice { Id = id, DirectlyOver = over };
            Position = position;
            Action = action;
        }
        public TouchAction Action { get; private set; }
        public Point Position { get; private set; }
        /// <summary>
        /// Every contact reports a fixed 1 by 1 size in this stub instead of the size the screen
        /// measures.
        /// </summary>
        public Size Size { get { return new Size(1, 1); } }
        public TouchDevice TouchDevice { get; private set; }
    }

    public sealed class TouchPointCollection : Collection<TouchPoint>
    {
        public TouchPointCollection() { }
        internal TouchPointCollection(IList<TouchPoint> points) : base(points) { }
    }

    public sealed class TouchFrameEventArgs : EventArgs
    {
        readonly TouchPointCollection points;
        internal TouchFrameEventArgs(TouchPointCollection points, int timestamp) { this.points = points; Timestamp = timestamp; }
        public int Timestamp { get; private set; }
        /// <summary>
        /// relativeTo is ignored: the copy keeps the positions as reported, where the platform
        /// makes them relative to that element.
        /// </summary>
        public TouchPointCollection GetTouchPoints(UIElement relativeTo) { return new TouchPointCollection(new List<TouchPoint>(points)); }
    }

    public delegate void TouchFrameEventHandler(object sender, TouchFrameEventArgs e);

    public static class Touch
    {
        public static event TouchFrameEventHandler FrameReported;

        /// <summary>A touch frame as the screen reports it.</summary>
        public static void Report(TouchPoint point)
        {
            FrameReported?.Invoke(null, new TouchFrameEventArgs(new TouchPointCollection(new List<TouchPoint> { point }), Environment.TickCount));
        }

        internal static void Reset() { FrameReported = null; }
    }

    public enum InputScopeNameValue { Default = 0, Url = 1, Number = 29, TelephoneNumber = 32, Text = 49, Digits = 28, EmailSmtpAddress = 5 }

    public sealed class InputScopeName
    {
        public InputScopeName() { }
        public InputScopeName(InputScopeNameValue nameValue) { NameValue = nameValue; }
        public InputScopeNameValue NameValue { get; set; }
    }

    [ContentProperty("Names")]
    public sealed class InputScope
    {
        public InputScope() { Names = new List<InputScopeName>(); }
        public List<InputScopeName> Names { get; private set; }
    }
}
