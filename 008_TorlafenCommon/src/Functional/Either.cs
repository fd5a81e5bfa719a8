/*
 * Holds exactly one of two values, tracked by IsLeft; the unused side stays default. The Left and
 * Right factories are the only way to set a value, but default(Either) has IsLeft false and so
 * acts as a Right holding default(TRight). Bind, BindAsync and Select run functions on the right
 * value, while a left value passes through unchanged. ApplyRight and BindAction return the left
 * value wrapped in a Maybe. Fold and Select handle both sides.
 */
using System;
using System.Threading.Tasks;

namespace Torlafen.Common.Functional
{
    public struct Either<TLeft, TRight>
    {
        private Either(TLeft left, TRight right, Boolean isLeft)
        {
            LeftValue = left;
            RightValue = right;
            IsLeft = isLeft;
        }

        public static Either<TLeft, TRight> Left(TLeft left)
        {
            return new Either<TLeft, TRight>(left, default(TRight), true);
        }

        public static Either<TLeft, TRight> Right(TRight right)
        {
            return new Either<TLeft, TRight>(default(TLeft), right, false);
        }

        private TLeft LeftValue { get; }
        private TRight RightValue { get; }

        public Boolean IsLeft { get; }

        /// <summary>
        /// On the right side, runs the action and returns No. On the left side, skips the action
        /// and returns Yes(left), so the caller can tell whether it ran.
        /// </summary>
        public Maybe<TLeft> ApplyRight(Action<TRight> action)
        {
            if (IsLeft)
            {
                return Maybe<TLeft>.Yes(LeftValue);
            }
            else
            {
                action(RightValue);
                return Maybe<TLeft>.No;
            }
        }

        /// <summary>
        /// Chains steps that can each produce a left value. For example, Right(2).Bind(x =&gt;
        /// Right(x * 3)) gives Right(6), while a Left(e) skips func and stays Left(e).
        /// </summary>
        public Either<TLeft, T2> Bind<T2>(Func<TRight, Either<TLeft, T2>> func)
        {
            if (IsLeft)
            {
                return Either<TLeft, T2>.Left(LeftValue);
            }
            else
            {
                return func(RightValue);
            }
        }

        /// <summary>
        /// Like ApplyRight, but func decides the Maybe result on the right side.
        /// </summary>
        public Maybe<TLeft> BindAction(Func<TRight, Maybe<TLeft>> func)
        {
            if (IsLeft)
            {
                return Maybe<TLeft>.Yes(LeftValue);
            }
            else
            {
                return func(RightValue);
            }
        }

        public Task<Maybe<TLeft>> BindActionAsync(Func<TRight, Task<Maybe<TLeft>>> asyncFunc)
        {
            if (IsLeft)
            {
                // Returns an already completed task, so a left value needs no async work.
                return Task.FromResult(Maybe<TLeft>.Yes(LeftValue));
            }
            else
            {
                return asyncFunc(RightValue);
            }
        }

        public Task<Either<TLeft, T2>> BindAsync<T2>(Func<TRight, Task<Either<TLeft, T2>>> func)
        {
            if (IsLeft)
            {
                return Task.FromResult(Either<TLeft, T2>.Left(LeftValue));
            }
            else
            {
                return func(RightValue);
            }
        }

        /// <summary>
        /// Exactly one of the two functions runs, chosen by IsLeft.
        /// </summary>
        public T Fold<T>(
            Func<TLeft, T> leftAction,
            Func<TRight, T> rightAction
        )
        {
            return IsLeft ? leftAction(LeftValue) : rightAction(RightValue);
        }

        public Maybe<TLeft> GetLeft()
        {
            return IsLeft ? Maybe<TLeft>.Yes(LeftValue) : Maybe<TLeft>.No;
        }

        public Maybe<TRight> GetRight()
        {
            return !IsLeft ? Maybe<TRight>.Yes(RightValue) : Maybe<TRight>.No;
        }

        /// <summary>
        /// Maps whichever side is present and keeps the side, so a left value stays left.
        /// </summary>
        public Either<T1, T2> Select<T1, T2>(
            Func<TLeft, T1> left,
            Func<TRight, T2> right
        )
        {
            if (IsLeft)
            {
                return Either<T1, T2>.Left(left(LeftValue));
            }
            else
            {
                return Either<T1, T2>.Right(right(RightValue));
            }
        }
    }
}
