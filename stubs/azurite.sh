# Sourced by .ci/run and examples/run: starts Azurite (stubs/package.json) on 127.0.0.1 with
# in-memory storage unless one already listens, and stops it when the calling script exits (SIGTERM
# closes its servers but leaves the process running, so it is killed outright).
[ -x stubs/node_modules/.bin/azurite ] || npm ci --prefix stubs --no-audit --no-fund --loglevel=error
if ! (exec 3<>/dev/tcp/127.0.0.1/10002) 2>/dev/null; then
    node --require ./stubs/azurite-content-length.js stubs/node_modules/azurite/dist/src/azurite.js --silent --inMemoryPersistence --skipApiVersionCheck \
        --blobHost 127.0.0.1 --queueHost 127.0.0.1 --tableHost 127.0.0.1 > azurite.log 2>&1 &
    azurite=$!
    trap 'kill -KILL $azurite' EXIT
    for _ in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/10002) 2>/dev/null && break; sleep 0.5; done
fi
