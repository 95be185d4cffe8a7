#!/usr/bin/env bash
# Starts the database, the registration service stand-in (stubs/RegistrationService) on
# 127.0.0.1:5081, and the API on 127.0.0.1:5080 in the Development environment.
set -euo pipefail
cd "$(dirname "$0")/.."

bash scripts/db.sh
dotnet build ReconciliationPro.slnx

dotnet run --no-build --project stubs/RegistrationService -- --urls http://127.0.0.1:5081 &
stub=$!
trap 'kill $stub 2>/dev/null || true' EXIT

ASPNETCORE_ENVIRONMENT=Development dotnet run --no-build --project src/Web/Api -- --urls http://127.0.0.1:5080
