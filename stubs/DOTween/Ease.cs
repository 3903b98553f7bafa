// Stand-in for DOTween's Ease enum and easing curves (DG.Tweening), by the standard (Penner) easing formulas.
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InQuart,
		OutQuart,
		InOutQuart,
		InQuint,
		OutQuint,
		InOutQuint,
		InExpo,
		OutExpo,
		InOutExpo,
		InCirc,
		OutCirc,
		InOutCirc,
		InElastic,
		OutElastic,
		InOutElastic,
		InBack,
		OutBack,
		InOutBack,
		InBounce,
		OutBounce,
		InOutBounce
	}

	internal static class Eases
	{
		const double Back = 1.70158;

		static double InPow(double t, int n)
		{
			return Math.Pow(t, n);
		}

		static double OutPow(double t, int n)
		{
			return 1 - Math.Pow(1 - t, n);
		}

		static double InOutPow(double t, int n)
		{
			return t < 0.5 ? Math.Pow(2, n - 1) * Math.Pow(t, n) : 1 - Math.Pow(-2 * t + 2, n) / 2;
		}

		static double OutBounce(double t)
		{
			const double n = 7.5625, d = 2.75;
			if (t < 1 / d)
			{
				return n * t * t;
			}
			if (t < 2 / d)
			{
				t -= 1.5 / d;
				return n * t * t + 0.75;
			}
			if (t < 2.5 / d)
			{
				t -= 2.25 / d;
				return n * t * t + 0.9375;
			}
			t -= 2.625 / d;
			return n * t * t + 0.984375;
		}

		internal static float Evaluate(Ease ease, float time)
		{
			double t = time;
			if (t <= 0)
			{
				return 0;
			}
			if (t >= 1)
			{
				return 1;
			}
			double elastic = 2 * Math.PI / 3, elasticInOut = 2 * Math.PI / 4.5, back2 = Back * 1.525;
			double r;
			switch (ease)
			{
				case Ease.Linear: r = t; break;
				case Ease.InSine: r = 1 - Math.Cos(t * Math.PI / 2); break;
				case Ease.OutSine: r = Math.Sin(t * Math.PI / 2); break;
				case Ease.InOutSine: r = -(Math.Cos(Math.PI * t) - 1) / 2; break;
				case Ease.InQuad: r = InPow(t, 2); break;
				case Ease.OutQuad: r = OutPow(t, 2); break;
				case Ease.InOutQuad: r = InOutPow(t, 2); break;
				case Ease.InCubic: r = InPow(t, 3); break;
				case Ease.OutCubic: r = OutPow(t, 3); break;
				case Ease.InOutCubic: r = InOutPow(t, 3); break;
				case Ease.InQuart: r = InPow(t, 4); break;
				case Ease.OutQuart: r = OutPow(t, 4); break;
				case Ease.InOutQuart: r = InOutPow(t, 4); break;
				case Ease.InQuint: r = InPow(t, 5); break;
				case Ease.OutQuint: r = OutPow(t, 5); break;
				case Ease.InOutQuint: r = InOutPow(t, 5); break;
				case Ease.InExpo: r = Math.Pow(2, 10 * t - 10); break;
				case Ease.OutExpo: r = 1 - Math.Pow(2, -10 * t); break;
				case Ease.InOutExpo: r = t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2; break;
				case Ease.InCirc: r = 1 - Math.Sqrt(1 - t * t); break;
				case Ease.OutCirc: r = Math.Sqrt(1 - (t - 1) * (t - 1)); break;
				case Ease.InOutCirc: r = t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2; break;
				case Ease.InElastic: r = -Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * elastic); break;
				case Ease.OutElastic: r = Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * elastic) + 1; break;
				case Ease.InOutElastic:
					r = t < 0.5
						? -(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * elasticInOut)) / 2
						: Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * elasticInOut) / 2 + 1;
					break;
				case Ease.InBack: r = t * t * ((Back + 1) * t - Back); break;
				case Ease.OutBack: r = 1 + (Back + 1) * Math.Pow(t - 1, 3) + Back * Math.Pow(t - 1, 2); break;
				case Ease.InOutBack:
					r = t < 0.5
						? Math.Pow(2 * t, 2) * ((back2 + 1) * 2 * t - back2) / 2
						: (Math.Pow(2 * t - 2, 2) * ((back2 + 1) * (t * 2 - 2) + back2) + 2) / 2;
					break;
				case Ease.InBounce: r = 1 - OutBounce(1 - t); break;
				case Ease.OutBounce: r = OutBounce(t); break;
				case Ease.InOutBounce: r = t < 0.5 ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2; break;
				default: r = OutPow(t, 2); break;
			}
			return (float)r;
		}
	}
}
