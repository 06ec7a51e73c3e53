/*
 * Evaluates a column formula from one cursor, m_pos, that walks the text once. Evaluate builds a
 * parser, and Sum handles + and - from left to right. Term reads a bracketed column name, Max(a,
 * b), a parenthesised sum or an unsigned decimal number. Every helper skips blanks after it reads,
 * so the cursor always stands on a non-blank character or at the end. Column values come from the
 * valueOf callback. Text that is left over or malformed throws FormatException.
 */
using System;
using System.Globalization;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// Computes a column expression over other columns of the row: [column], numbers, +, - and Max(a, b).
    /// An empty cell counts 0.
    /// </summary>
    public class GridColumnExpression
    {
        private readonly string m_text;
        /// <summary>
        /// Turns a column name into that row's cell value; it is called once for each bracketed
        /// reference.
        /// </summary>
        private readonly Func<string, object> m_valueOf;
        /// <summary>
        /// The current read position in m_text.
        /// </summary>
        private int m_pos;

        private GridColumnExpression(string text, Func<string, object> valueOf)
        {
            m_text = text;
            m_valueOf = valueOf;
        }

        public static double Evaluate(string expression, Func<string, object> valueOf)
        {
            // With a null or all-blank expression, Evaluate returns 0 without calling valueOf.
            var parser = new GridColumnExpression(expression ?? string.Empty, valueOf);
            parser.SkipBlanks();
            if (parser.m_pos == parser.m_text.Length)
                return 0d;
            var result = parser.Sum();
            // The parse must use up the whole text, so "1 2" throws at "2" instead of returning 1.
            if (parser.m_pos != parser.m_text.Length)
                throw new FormatException("Unexpected '" + parser.m_text.Substring(parser.m_pos) + "' in " + expression);
            return result;
        }

        private double Sum()
        {
            var result = Term();
            // Operators are applied in order, so "10 - [a] + 2" with a = 3 gives 7 and then 9.
            // After a '+', a following '-' is accepted as well, so "1+-2" gives -1.
            while (Accept('+') || Peek('-'))
            {
                if (Accept('-'))
                    result -= Term();
                else
                    result += Term();
            }
            return result;
        }

        private double Term()
        {
            SkipBlanks();
            if (Accept('['))
            {
                // The name is taken verbatim up to the next ']', inner spaces included; it cannot
                // itself contain ']'.
                var end = m_text.IndexOf(']', m_pos);
                if (end < 0)
                    throw new FormatException("Missing ']' in " + m_text);
                var name = m_text.Substring(m_pos, end - m_pos);
                m_pos = end + 1;
                SkipBlanks();
                var value = m_valueOf(name);
                // A value that Convert cannot turn into a number throws here.
                return value == null || value is DBNull ? 0d : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            // The match is case-insensitive but must be exact, so "max (" with a space fails as a
            // number. Each inner Sum stops at ',' or ')', so Max([a]-2, 0) with a = 1 gives 0.
            if (string.Compare(m_text, m_pos, "Max(", 0, 4, StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_pos += 4;
                var first = Sum();
                Expect(',');
                var second = Sum();
                Expect(')');
                return Math.Max(first, second);
            }
            if (Accept('('))
            {
                var inner = Sum();
                Expect(')');
                return inner;
            }
            var start = m_pos;
            // Only digits and dots are read, so a sign or exponent is not accepted, and "1.2.3"
            // fails in double.Parse.
            while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.'))
                m_pos++;
            if (start == m_pos)
                throw new FormatException("Unexpected '" + m_text.Substring(m_pos) + "' in " + m_text);
            var number = double.Parse(m_text.Substring(start, m_pos - start), CultureInfo.InvariantCulture);
            SkipBlanks();
            return number;
        }

        private void Expect(char c)
        {
            if (!Accept(c))
                throw new FormatException("Missing '" + c + "' in " + m_text);
        }

        private bool Peek(char c)
        {
            SkipBlanks();
            return m_pos < m_text.Length && m_text[m_pos] == c;
        }

        private bool Accept(char c)
        {
            if (!Peek(c))
                return false;
            m_pos++;
            SkipBlanks();
            return true;
        }

        private void SkipBlanks()
        {
            while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos]))
                m_pos++;
        }
    }
}
