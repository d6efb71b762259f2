// Stand-in for the Infinite Runner Engine's PlayableCharacter: ground distance by a raycast down,
// the grounded flag, animator updates, a fixed x, death by the level's bounds and the input
// actions that subclasses (the game's JumperCustom) fill in.
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    public abstract class PlayableCharacter : MonoBehaviour
    {
        /// <summary>Layers the ground raycast hits (keep the character's own colliders off them).</summary>
        public LayerMask GroundLayerMask;
        public float GroundRaycastLength = 50f;

        /// <summary>Distance down to the nearest ground, -1 when there is none.</summary>
        public float DistanceToTheGround { get; protected set; }

        protected bool _grounded;
        protected float _groundDistanceTolerance = 0.05f;
        protected RigidbodyInterface _rigidbodyInterface;
        protected Vector3 _initialPosition;

        protected virtual void Awake()
        {
            _rigidbodyInterface = new RigidbodyInterface(GetComponent<Rigidbody2D>());
            _initialPosition = transform.position;
        }

        // The game's JumperCustom supplies these (it calls none of the engine's own versions).
        protected abstract void Start();
        protected abstract void Update();
        protected abstract bool DetermineIfGroudedConditionsAreMet();
        protected abstract void UpdateAllMecanimAnimators();
        protected abstract void CheckDeathConditions();

        protected virtual void ComputeDistanceToTheGround()
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, GroundRaycastLength, GroundLayerMask);
            DistanceToTheGround = hit.collider != null ? transform.position.y - hit.point.y : -1f;
            _grounded = DetermineIfGroudedConditionsAreMet();
        }

        protected virtual void UpdateAnimator()
        {
            UpdateAllMecanimAnimators();
        }

        /// <summary>Puts the character back on its starting x; y and z stay.</summary>
        protected virtual void ResetPosition()
        {
            Vector3 position = transform.position;
            transform.position = new Vector3(_initialPosition.x, position.y, position.z);
        }

        /// <summary>Its collider's box, or its position when it has no collider.</summary>
        public virtual Bounds GetPlayableCharacterBounds()
        {
            Collider2D body = GetComponent<Collider2D>();
            return body != null ? body.bounds : new Bounds(transform.position, Vector3.zero);
        }

        // Input receivers: the base character does nothing; subclasses act on them.
        public virtual void MainActionStart() { }
        public virtual void MainActionOngoing() { }
        public virtual void MainActionEnd() { }
        public virtual void UpStart() { }
        public virtual void UpOngoing() { }
        public virtual void UpEnd() { }
        public virtual void DownStart() { }
        public virtual void DownOngoing() { }
        public virtual void DownEnd() { }
    }

    /// <summary>The character's Rigidbody2D seen as a 3D velocity; AddForce is an impulse.</summary>
    public class RigidbodyInterface
    {
        protected Rigidbody2D _rigidbody2D;

        public RigidbodyInterface(Rigidbody2D rigidbody2D)
        {
            _rigidbody2D = rigidbody2D;
        }

        public Vector3 Velocity
        {
            get { return _rigidbody2D.velocity; }
            set { _rigidbody2D.velocity = value; }
        }

        public void AddForce(Vector3 force)
        {
            _rigidbody2D.AddForce(force, ForceMode2D.Impulse);
        }
    }
}
