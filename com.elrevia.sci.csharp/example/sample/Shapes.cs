/*
 * Defines a base shape with a virtual Area and three Describe overloads, plus a square that
 * overrides Area. Main builds a square, calls Describe with a short and with a float, and prints
 * lengths and results.
 */
using System;
using System.Text;

namespace Shapes
{
    public class Shape
    {
        protected string name;
        public int Sides { get; set; }

        public Shape(string name) { this.name = name; }

        public virtual double Area() { return 0; }

        public string Describe(int precision) { return name + " " + Area(); }
        public string Describe(double scale) { return name + " x" + scale; }
        public string Describe(object tag) { return name + tag; }
    }

    public class Square : Shape
    {
        private double side;

        public Square(double side) : base("square") { this.side = side; Sides = 4; }

        public override double Area() { return side * side; }

        public static Square Unit() { return new Square(1); }
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            Square sq = new Square(2.5);
            long count = args.Length;
            short small = 3;
            // A short converts implicitly to int, double and object. Int wins because it converts
            // to both of the others, so Describe(int) runs and gives the name followed by the
            // area.
            string text = sq.Describe(small);
            double area = sq.Area() + count;
            int sides = sq.Sides;
            StringBuilder sb = new StringBuilder(text);
            Console.WriteLine(sb.Append(area).ToString().Length + sides);
            // Float has no implicit conversion to int, and double beats object, so
            // Describe(double) runs.
            Console.WriteLine(Square.Unit().Describe(1.5f));
        }
    }
}
