using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// The sum of a time account over a period.
    /// </summary>
    public class SumItem
    {
        public SumItem(Zeitraum period, double sum)
        {
            Period = period;
            Sum = sum;
        }

        public Zeitraum Period { get; }

        public double Sum { get; }
    }
}
